/*
 * Hosts a Windows Forms PictureBox inside a UserControl and exposes it through flat methods and
 * events that use wrapper types instead of the framework's own types. Each inner event reaches the
 * public events only after the matching Enable method, or SetEventHandlers, has attached a relay
 * handler. The relay then raises the public event with the inner PictureBox as sender and the
 * original arguments wrapped in a DNEventArgs. The drag-and-drop helpers take that same
 * DNEventArgs from a drag event and read its data object as formats, text, raw bytes, images, file
 * lists or URLs. Dragged virtual files are read in a fixed order: LoadFileGroupData fills a list,
 * the index getters read it, and CleanupFileGroupData closes the streams and empties it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using BrasaTec.Common;

namespace BrasaTec.CommonUI.Controls
{
    public class DNGPictureBox : UserControl
    {
        /// <summary>
        /// Each of these flags records whether the relay handler for one inner event is attached to
        /// _control. The Enable methods read them to subscribe at most once, and ClearEventHandlers
        /// resets them all to false.
        /// </summary>
        private bool _eventHandlersForeColorChangedSet = false;
        private bool _eventHandlersFontChangedSet = false;
        private bool _eventHandlersLoadCompletedSet = false;
        private bool _eventHandlersLoadProgressChangedSet = false;
        private bool _eventHandlersTextChangedSet = false;
        private bool _eventHandlersEnterSet = false;
        private bool _eventHandlersKeyUpSet = false;
        private bool _eventHandlersKeyDownSet = false;
        private bool _eventHandlersKeyPressSet = false;
        private bool _eventHandlersLeaveSet = false;
        private bool _eventHandlersBackColorChangedSet = false;
        private bool _eventHandlersBackgroundImageChangedSet = false;
        private bool _eventHandlersClickSet = false;
        private bool _eventHandlersDragDropSet = false;
        private bool _eventHandlersDragEnterSet = false;
        private bool _eventHandlersDragOverSet = false;
        private bool _eventHandlersDragLeaveSet = false;
        private bool _eventHandlersPaintSet = false;
        private bool _eventHandlersDoubleClickSet = false;
        private bool _eventHandlersGotFocusSet = false;
        private bool _eventHandlersLostFocusSet = false;
        private bool _eventHandlersMouseClickSet = false;
        private bool _eventHandlersMouseDoubleClickSet = false;
        private bool _eventHandlersMouseCaptureChangedSet = false;
        private bool _eventHandlersMouseDownSet = false;
        private bool _eventHandlersMouseEnterSet = false;
        private bool _eventHandlersMouseLeaveSet = false;
        private bool _eventHandlersMouseHoverSet = false;
        private bool _eventHandlersMouseMoveSet = false;
        private bool _eventHandlersMouseUpSet = false;
        private bool _eventHandlersMouseWheelSet = false;
        private bool _eventHandlersMoveSet = false;
        private bool _eventHandlersResizeSet = false;

        /// <summary>
        /// Inner PictureBox created in InitializeComponent. Every Control-prefixed method and every
        /// relay handler works on this instance, not on the UserControl itself.
        /// </summary>
        private PictureBox _control;

        /// <summary>
        /// Designer container. Dispose disposes it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the items built by the last successful LoadFileGroupData. It starts empty, so the
        /// count is 0 and the index getters return their empty results before any load.
        /// </summary>
        private List<FileGroupDataItem> _fileGroupDataObjects = new List<FileGroupDataItem>();

        /// <summary>
        /// Builds the inner PictureBox but attaches no relays, so the public events stay silent
        /// until SetEventHandlers or an Enable method is called.
        /// </summary>
        public DNGPictureBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finalizer that detaches the relays and drops all subscribers. Any exception is
        /// swallowed, because an exception that escapes a finalizer ends the process.
        /// </summary>
        ~DNGPictureBox() 
        {
            try
            {
                ClearEventHandlers();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Attaches all 33 relay handlers in one call. Calling it again adds no duplicate
        /// subscriptions, because each Enable method checks its own flag first.
        /// </summary>
        public void SetEventHandlers()
        {
            EnableEventHandlerForeColorChanged();
            EnableEventHandlerFontChanged();
            EnableEventHandlerLoadCompleted();
            EnableEventHandlerLoadProgressChanged();
            EnableEventHandlerTextChanged();
            EnableEventHandlerEnter();
            EnableEventHandlerKeyUp();
            EnableEventHandlerKeyDown();
            EnableEventHandlerKeyPress();
            EnableEventHandlerLeave();
            EnableEventHandlerBackColorChanged();
            EnableEventHandlerBackgroundImageChanged();
            EnableEventHandlerClick();
            EnableEventHandlerDragDrop();
            EnableEventHandlerDragEnter();
            EnableEventHandlerDragOver();
            EnableEventHandlerDragLeave();
            EnableEventHandlerPaint();
            EnableEventHandlerDoubleClick();
            EnableEventHandlerGotFocus();
            EnableEventHandlerLostFocus();
            EnableEventHandlerMouseClick();
            EnableEventHandlerMouseDoubleClick();
            EnableEventHandlerMouseCaptureChanged();
            EnableEventHandlerMouseDown();
            EnableEventHandlerMouseEnter();
            EnableEventHandlerMouseLeave();
            EnableEventHandlerMouseHover();
            EnableEventHandlerMouseMove();
            EnableEventHandlerMouseUp();
            EnableEventHandlerMouseWheel();
            EnableEventHandlerMove();
            EnableEventHandlerResize();
        }

        /// <summary>
        /// Each Enable method follows the same pattern: subscribe only while the flag is false,
        /// then set the flag. Without the check, a second call would add the handler again and
        /// every ForeColorChanged would raise EventForeColorChanged twice.
        /// </summary>
        public void EnableEventHandlerForeColorChanged()
        {
            if (!_eventHandlersForeColorChangedSet)
                _control.ForeColorChanged += OnForeColorChanged;
            _eventHandlersForeColorChangedSet = true;
        }

        public void EnableEventHandlerFontChanged()
        {
            if (!_eventHandlersFontChangedSet)
                _control.FontChanged += OnFontChanged;
            _eventHandlersFontChangedSet = true;
        }

        /// <summary>
        /// The PictureBox raises LoadCompleted when an asynchronous image load finishes, so this
        /// relay matters only when images load asynchronously, for example with WaitOnLoad set to
        /// false.
        /// </summary>
        public void EnableEventHandlerLoadCompleted()
        {
            if (!_eventHandlersLoadCompletedSet)
                _control.LoadCompleted += OnLoadCompleted;
            _eventHandlersLoadCompletedSet = true;
        }

        /// <summary>
        /// LoadProgressChanged is raised while an asynchronous load runs, so the relayed args carry
        /// the progress of that load.
        /// </summary>
        public void EnableEventHandlerLoadProgressChanged()
        {
            if (!_eventHandlersLoadProgressChangedSet)
                _control.LoadProgressChanged += OnLoadProgressChanged;
            _eventHandlersLoadProgressChangedSet = true;
        }

        public void EnableEventHandlerTextChanged()
        {
            if (!_eventHandlersTextChangedSet)
                _control.TextChanged += OnTextChanged;
            _eventHandlersTextChangedSet = true;
        }

        public void EnableEventHandlerEnter()
        {
            if (!_eventHandlersEnterSet)
                _control.Enter += OnEnter;
            _eventHandlersEnterSet = true;
        }

        public void EnableEventHandlerKeyUp()
        {
            if (!_eventHandlersKeyUpSet)
                _control.KeyUp += OnKeyUp;
            _eventHandlersKeyUpSet = true;
        }

        public void EnableEventHandlerKeyDown()
        {
            if (!_eventHandlersKeyDownSet)
                _control.KeyDown += OnKeyDown;
            _eventHandlersKeyDownSet = true;
        }

        public void EnableEventHandlerKeyPress()
        {
            if (!_eventHandlersKeyPressSet)
                _control.KeyPress += OnKeyPress;
            _eventHandlersKeyPressSet = true;
        }

        public void EnableEventHandlerLeave()
        {
            if (!_eventHandlersLeaveSet)
                _control.Leave += OnLeave;
            _eventHandlersLeaveSet = true;
        }

        public void EnableEventHandlerBackColorChanged()
        {
            if (!_eventHandlersBackColorChangedSet)
                _control.BackColorChanged += OnBackColorChanged;
            _eventHandlersBackColorChangedSet = true;
        }

        public void EnableEventHandlerBackgroundImageChanged()
        {
            if (!_eventHandlersBackgroundImageChangedSet)
                _control.BackgroundImageChanged += OnBackgroundImageChanged;
            _eventHandlersBackgroundImageChangedSet = true;
        }

        public void EnableEventHandlerClick()
        {
            if (!_eventHandlersClickSet)
                _control.Click += OnClick;
            _eventHandlersClickSet = true;
        }

        public void EnableEventHandlerDragDrop()
        {
            if (!_eventHandlersDragDropSet)
                _control.DragDrop += OnDragDrop;
            _eventHandlersDragDropSet = true;
        }

        public void EnableEventHandlerDragEnter()
        {
            if (!_eventHandlersDragEnterSet)
                _control.DragEnter += OnDragEnter;
            _eventHandlersDragEnterSet = true;
        }

        public void EnableEventHandlerDragOver()
        {
            if (!_eventHandlersDragOverSet)
                _control.DragOver += OnDragOver;
            _eventHandlersDragOverSet = true;
        }

        public void EnableEventHandlerDragLeave()
        {
            if (!_eventHandlersDragLeaveSet)
                _control.DragLeave += OnDragLeave;
            _eventHandlersDragLeaveSet = true;
        }

        /// <summary>
        /// Paint is raised after the PictureBox has drawn itself. A subscriber therefore draws on
        /// top of the image through the wrapped PaintEventArgs.
        /// </summary>
        public void EnableEventHandlerPaint()
        {
            if (!_eventHandlersPaintSet)
                _control.Paint += OnPaint;
            _eventHandlersPaintSet = true;
        }

        public void EnableEventHandlerDoubleClick()
        {
            if (!_eventHandlersDoubleClickSet)
                _control.DoubleClick += OnDoubleClick;
            _eventHandlersDoubleClickSet = true;
        }

        public void EnableEventHandlerGotFocus()
        {
            if (!_eventHandlersGotFocusSet)
                _control.GotFocus += OnGotFocus;
            _eventHandlersGotFocusSet = true;
        }

        public void EnableEventHandlerLostFocus()
        {
            if (!_eventHandlersLostFocusSet)
                _control.LostFocus += OnLostFocus;
            _eventHandlersLostFocusSet = true;
        }

        public void EnableEventHandlerMouseClick()
        {
            if (!_eventHandlersMouseClickSet)
                _control.MouseClick += OnMouseClick;
            _eventHandlersMouseClickSet = true;
        }

        public void EnableEventHandlerMouseDoubleClick()
        {
            if (!_eventHandlersMouseDoubleClickSet)
                _control.MouseDoubleClick += OnMouseDoubleClick;
            _eventHandlersMouseDoubleClickSet = true;
        }

        public void EnableEventHandlerMouseCaptureChanged()
        {
            if (!_eventHandlersMouseCaptureChangedSet)
                _control.MouseCaptureChanged += OnMouseCaptureChanged;
            _eventHandlersMouseCaptureChangedSet = true;
        }

        public void EnableEventHandlerMouseDown()
        {
            if (!_eventHandlersMouseDownSet)
                _control.MouseDown += OnMouseDown;
            _eventHandlersMouseDownSet = true;
        }

        public void EnableEventHandlerMouseEnter()
        {
            if (!_eventHandlersMouseEnterSet)
                _control.MouseEnter += OnMouseEnter;
            _eventHandlersMouseEnterSet = true;
        }

        public void EnableEventHandlerMouseLeave()
        {
            if (!_eventHandlersMouseLeaveSet)
                _control.MouseLeave += OnMouseLeave;
            _eventHandlersMouseLeaveSet = true;
        }

        public void EnableEventHandlerMouseHover()
        {
            if (!_eventHandlersMouseHoverSet)
                _control.MouseHover += OnMouseHover;
            _eventHandlersMouseHoverSet = true;
        }

        public void EnableEventHandlerMouseMove()
        {
            if (!_eventHandlersMouseMoveSet)
                _control.MouseMove += OnMouseMove;
            _eventHandlersMouseMoveSet = true;
        }

        public void EnableEventHandlerMouseUp()
        {
            if (!_eventHandlersMouseUpSet)
                _control.MouseUp += OnMouseUp;
            _eventHandlersMouseUpSet = true;
        }

        /// <summary>
        /// Once attached, MouseWheel is relayed like the other mouse events. Whether the PictureBox
        /// receives wheel input depends on focus, and TabStop starts false in InitializeComponent.
        /// </summary>
        public void EnableEventHandlerMouseWheel()
        {
            if (!_eventHandlersMouseWheelSet)
                _control.MouseWheel += OnMouseWheel;
            _eventHandlersMouseWheelSet = true;
        }

        public void EnableEventHandlerMove()
        {
            if (!_eventHandlersMoveSet)
                _control.Move += OnMove;
            _eventHandlersMoveSet = true;
        }

        public void EnableEventHandlerResize()
        {
            if (!_eventHandlersResizeSet)
                _control.Resize += OnResize;
            _eventHandlersResizeSet = true;
        }

        /// <summary>
        /// Detaches every relay and resets every flag, so a later SetEventHandlers subscribes again
        /// from scratch. Removing a handler that was never added has no effect in C#, so the
        /// removals need no flag check.
        /// </summary>
        public void ClearEventHandlers() 
        {
            _control.ForeColorChanged -= OnForeColorChanged;
            _eventHandlersForeColorChangedSet = false;
            _control.FontChanged -= OnFontChanged;
            _eventHandlersFontChangedSet = false;
            _control.LoadCompleted -= OnLoadCompleted;
            _eventHandlersLoadCompletedSet = false;
            _control.LoadProgressChanged -= OnLoadProgressChanged;
            _eventHandlersLoadProgressChangedSet = false;
            _control.TextChanged -= OnTextChanged;
            _eventHandlersTextChangedSet = false;
            _control.Enter -= OnEnter;
            _eventHandlersEnterSet = false;
            _control.KeyUp -= OnKeyUp;
            _eventHandlersKeyUpSet = false;
            _control.KeyDown -= OnKeyDown;
            _eventHandlersKeyDownSet = false;
            _control.KeyPress -= OnKeyPress;
            _eventHandlersKeyPressSet = false;
            _control.Leave -= OnLeave;
            _eventHandlersLeaveSet = false;
            _control.BackColorChanged -= OnBackColorChanged;
            _eventHandlersBackColorChangedSet = false;
            _control.BackgroundImageChanged -= OnBackgroundImageChanged;
            _eventHandlersBackgroundImageChangedSet = false;
            _control.Click -= OnClick;
            _eventHandlersClickSet = false;
            _control.DragDrop -= OnDragDrop;
            _eventHandlersDragDropSet = false;
            _control.DragEnter -= OnDragEnter;
            _eventHandlersDragEnterSet = false;
            _control.DragOver -= OnDragOver;
            _eventHandlersDragOverSet = false;
            _control.DragLeave -= OnDragLeave;
            _eventHandlersDragLeaveSet = false;
            _control.Paint -= OnPaint;
            _eventHandlersPaintSet = false;
            _control.DoubleClick -= OnDoubleClick;
            _eventHandlersDoubleClickSet = false;
            _control.GotFocus -= OnGotFocus;
            _eventHandlersGotFocusSet = false;
            _control.LostFocus -= OnLostFocus;
            _eventHandlersLostFocusSet = false;
            _control.MouseClick -= OnMouseClick;
            _eventHandlersMouseClickSet = false;
            _control.MouseDoubleClick -= OnMouseDoubleClick;
            _eventHandlersMouseDoubleClickSet = false;
            _control.MouseCaptureChanged -= OnMouseCaptureChanged;
            _eventHandlersMouseCaptureChangedSet = false;
            _control.MouseDown -= OnMouseDown;
            _eventHandlersMouseDownSet = false;
            _control.MouseEnter -= OnMouseEnter;
            _eventHandlersMouseEnterSet = false;
            _control.MouseLeave -= OnMouseLeave;
            _eventHandlersMouseLeaveSet = false;
            _control.MouseHover -= OnMouseHover;
            _eventHandlersMouseHoverSet = false;
            _control.MouseMove -= OnMouseMove;
            _eventHandlersMouseMoveSet = false;
            _control.MouseUp -= OnMouseUp;
            _eventHandlersMouseUpSet = false;
            _control.MouseWheel -= OnMouseWheel;
            _eventHandlersMouseWheelSet = false;
            _control.Move -= OnMove;
            _eventHandlersMoveSet = false;
            _control.Resize -= OnResize;
            _eventHandlersResizeSet = false;

            // Assigning null here, allowed inside the declaring class, drops every external
            // subscriber as well. After ClearEventHandlers the host must both re-enable the relays
            // and subscribe to the public events again.
            EventForeColorChanged = null;
            EventFontChanged = null;
            EventLoadCompleted = null;
            EventLoadProgressChanged = null;
            EventTextChanged = null;
            EventEnter = null;
            EventKeyUp = null;
            EventKeyDown = null;
            EventKeyPress = null;
            EventLeave = null;
            EventBackColorChanged = null;
            EventBackgroundImageChanged = null;
            EventClick = null;
            EventDragDrop = null;
            EventDragEnter = null;
            EventDragOver = null;
            EventDragLeave = null;
            EventPaint = null;
            EventDoubleClick = null;
            EventGotFocus = null;
            EventLostFocus = null;
            EventMouseClick = null;
            EventMouseDoubleClick = null;
            EventMouseCaptureChanged = null;
            EventMouseDown = null;
            EventMouseEnter = null;
            EventMouseLeave = null;
            EventMouseHover = null;
            EventMouseMove = null;
            EventMouseUp = null;
            EventMouseWheel = null;
            EventMove = null;
            EventResize = null;
        }

        /// <summary>
        /// Public events raised by the relay handlers below. The sender is the inner PictureBox,
        /// and the args are a new DNEventArgs wrapping the original framework args. Each one fires
        /// only while its relay is attached.
        /// </summary>
        public event DNEventHandler EventForeColorChanged;   
        public event DNEventHandler EventFontChanged;
        public event DNEventHandler EventLoadCompleted;
        public event DNEventHandler EventLoadProgressChanged;
        public event DNEventHandler EventTextChanged;
        public event DNEventHandler EventEnter;
        public event DNEventHandler EventKeyUp;
        public event DNEventHandler EventKeyDown;
        public event DNEventHandler EventKeyPress;
        public event DNEventHandler EventLeave;
        public event DNEventHandler EventBackColorChanged;
        public event DNEventHandler EventBackgroundImageChanged;
        public event DNEventHandler EventClick;
        public event DNEventHandler EventDragDrop;
        public event DNEventHandler EventDragEnter;
        public event DNEventHandler EventDragOver;
        public event DNEventHandler EventDragLeave;
        public event DNEventHandler EventPaint;
        public event DNEventHandler EventDoubleClick;
        public event DNEventHandler EventGotFocus;
        public event DNEventHandler EventLostFocus;
        public event DNEventHandler EventMouseClick;
        public event DNEventHandler EventMouseDoubleClick;
        public event DNEventHandler EventMouseCaptureChanged;
        public event DNEventHandler EventMouseDown;
        public event DNEventHandler EventMouseEnter;
        public event DNEventHandler EventMouseLeave;
        public event DNEventHandler EventMouseHover;
        public event DNEventHandler EventMouseMove;
        public event DNEventHandler EventMouseUp;
        public event DNEventHandler EventMouseWheel;
        public event DNEventHandler EventMove;
        public event DNEventHandler EventResize;

        /// <summary>
        /// The null-conditional invoke makes a relay do nothing when there are no subscribers.
        /// Otherwise it builds one DNEventArgs per raise and passes the sender through unchanged.
        /// </summary>
        private void OnForeColorChanged(object sender, EventArgs e)
        { 
            EventForeColorChanged?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnFontChanged(object sender, EventArgs e) 
        {
            EventFontChanged?.Invoke(sender, new DNEventArgs(e));
        }

        /// <summary>
        /// Wraps AsyncCompletedEventArgs, so subscribers can reach the load outcome only through
        /// DNEventArgs.
        /// </summary>
        private void OnLoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            EventLoadCompleted?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnLoadProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            EventLoadProgressChanged?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnTextChanged(object sender, EventArgs e) 
        {
            EventTextChanged?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnEnter(object sender, EventArgs e) 
        {
            EventEnter?.Invoke(sender, new DNEventArgs(e));
        }

        /// <summary>
        /// Key events reach the inner PictureBox only when it has focus. ControlFocus and
        /// ControlSelect can give it focus.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            EventKeyUp?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            EventKeyDown?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnKeyPress(object sender, KeyPressEventArgs e) 
        {
            EventKeyPress?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnLeave(object sender, EventArgs e) 
        {
            EventLeave?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnBackColorChanged(object sender, EventArgs e) 
        {
            EventBackColorChanged?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnBackgroundImageChanged(object sender, EventArgs e) 
        {
            EventBackgroundImageChanged?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnClick(object sender, EventArgs e) 
        {
            EventClick?.Invoke(sender, new DNEventArgs(e));
        }

        /// <summary>
        /// The DNEventArgs raised here, and in DragEnter and DragOver, is the value to pass to
        /// GetDataPresent, the Get methods and SetDragDropEffects while the handler runs.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            EventDragDrop?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnDragEnter(object sender, DragEventArgs e) 
        {
            EventDragEnter?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnDragOver(object sender, DragEventArgs e) 
        {
            EventDragOver?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnDragLeave(object sender, EventArgs e) 
        {
            EventDragLeave?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnPaint(object sender, PaintEventArgs e) 
        {
            EventPaint?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnDoubleClick(object sender, EventArgs e) 
        {
            EventDoubleClick?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnGotFocus(object sender, EventArgs e) 
        {
            EventGotFocus?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnLostFocus(object sender, EventArgs e) 
        {
            EventLostFocus?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            EventMouseClick?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseDoubleClick(object sender, MouseEventArgs e) 
        {
            EventMouseDoubleClick?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseCaptureChanged(object sender, EventArgs e) 
        {
            EventMouseCaptureChanged?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseDown(object sender, MouseEventArgs e) 
        {
            EventMouseDown?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseEnter(object sender, EventArgs e) 
        {
            EventMouseEnter?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseLeave(object sender, EventArgs e) 
        {
            EventMouseLeave?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseHover(object sender, EventArgs e) 
        {
            EventMouseHover?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseMove(object sender, MouseEventArgs e) 
        {
            EventMouseMove?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseUp(object sender, MouseEventArgs e) 
        {
            EventMouseUp?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            EventMouseWheel?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnMove(object sender, EventArgs e) 
        {
            EventMove?.Invoke(sender, new DNEventArgs(e));
        }

        private void OnResize(object sender, EventArgs e) 
        {
            EventResize?.Invoke(sender, new DNEventArgs(e));
        }

        /// <summary>
        /// Each expression-bodied member from here through ControlUpdate calls the same-named
        /// member on the inner PictureBox and returns its result unchanged.
        /// </summary>
        public string ControlToString() => _control.ToString();

        public void ControlResetCursor() => _control.ResetCursor();

        public void ControlResetFont() => _control.ResetFont();

        public void ControlResetRightToLeft() => _control.ResetRightToLeft();

        public void ControlRefresh() => _control.Refresh();

        public void ControlResetText() => _control.ResetText();

        /// <summary>
        /// Converts the allowed effects to the framework enum, starts the drag from the inner
        /// PictureBox and converts the final effect back. DoDragDrop returns only when the drag
        /// operation has ended.
        /// </summary>
        public DNEnumDragDropEffects ControlDoDragDrop(object data, DNEnumDragDropEffects allowedEffects) => (_control.DoDragDrop(data, allowedEffects.ToDragDropEffects())).ToDNEnumDragDropEffects();

        public bool ControlFocus() => _control.Focus();

        public void ControlResetBackColor() => _control.ResetBackColor();

        public void ControlResetForeColor() => _control.ResetForeColor();

        public void ControlSelect() => _control.Select();

        public void ControlUpdate() => _control.Update();

        /// <summary>
        /// Each Get/Set pair from here on reads or writes one property of the inner PictureBox.
        /// Values of wrapper types are converted in both directions through the To… extension
        /// methods, or unwrapped through their Image, Color, Font or Point members.
        /// </summary>
        public bool ControlGetAllowDrop()
        {
            return _control.AllowDrop;
        }

        public void ControlSetAllowDrop(bool obj)
        {
            _control.AllowDrop = obj;
        }

        public DNEnumBorderStyle ControlGetBorderStyle()
        {
            return _control.BorderStyle.ToDNEnumBorderStyle();
        }

        public void ControlSetBorderStyle(DNEnumBorderStyle obj)
        {
            _control.BorderStyle = obj.ToBorderStyle();
        }

        public DNImage ControlGetErrorImage()
        {
            return _control.ErrorImage.ToDNImage();
        }

        /// <summary>
        /// Assigns the Image held by the wrapper, so setting a wrapper that holds no image clears
        /// the error image.
        /// </summary>
        public void ControlSetErrorImage(DNImage obj)
        {
            _control.ErrorImage = obj.Image;
        }

        public DNColor ControlGetForeColor()
        {
            return _control.ForeColor.ToDNColor();
        }

        public void ControlSetForeColor(DNColor obj)
        {
            _control.ForeColor = obj.Color;
        }

        public DNFont ControlGetFont()
        {
            return _control.Font.ToDNFont();
        }

        public void ControlSetFont(DNFont obj)
        {
            _control.Font = obj.Font;
        }

        public DNImage ControlGetImage()
        {
            return _control.Image.ToDNImage();
        }

        /// <summary>
        /// Sets the displayed image directly. This replaces any image previously loaded through
        /// ImageLocation.
        /// </summary>
        public void ControlSetImage(DNImage obj)
        {
            _control.Image = obj.Image;
        }

        public string ControlGetImageLocation()
        {
            return _control.ImageLocation;
        }

        /// <summary>
        /// Setting ImageLocation makes the PictureBox load the image from that path or URL,
        /// synchronously when WaitOnLoad is true and asynchronously otherwise. The asynchronous
        /// path is the one that raises LoadProgressChanged and LoadCompleted.
        /// </summary>
        public void ControlSetImageLocation(string obj)
        {
            _control.ImageLocation = obj;
        }

        public DNImage ControlGetInitialImage()
        {
            return _control.InitialImage.ToDNImage();
        }

        public void ControlSetInitialImage(DNImage obj)
        {
            _control.InitialImage = obj.Image;
        }

        public DNEnumRightToLeft ControlGetRightToLeft()
        {
            return _control.RightToLeft.ToDNEnumRightToLeft();
        }

        public void ControlSetRightToLeft(DNEnumRightToLeft obj)
        {
            _control.RightToLeft = obj.ToRightToLeft();
        }

        public DNEnumPictureBoxSizeMode ControlGetSizeMode()
        {
            return _control.SizeMode.ToDNEnumPictureBoxSizeMode();
        }

        public void ControlSetSizeMode(DNEnumPictureBoxSizeMode obj)
        {
            _control.SizeMode = obj.ToPictureBoxSizeMode();
        }

        public bool ControlGetTabStop()
        {
            return _control.TabStop;
        }

        /// <summary>
        /// InitializeComponent sets TabStop to false, so keyboard tabbing skips the inner
        /// PictureBox unless this is set to true.
        /// </summary>
        public void ControlSetTabStop(bool obj)
        {
            _control.TabStop = obj;
        }

        public string ControlGetText()
        {
            return _control.Text;
        }

        public void ControlSetText(string obj)
        {
            _control.Text = obj;
        }

        public bool ControlGetWaitOnLoad()
        {
            return _control.WaitOnLoad;
        }

        /// <summary>
        /// WaitOnLoad decides whether the load started by ImageLocation blocks the caller or runs
        /// in the background.
        /// </summary>
        public void ControlSetWaitOnLoad(bool obj)
        {
            _control.WaitOnLoad = obj;
        }

        public string ControlGetAccessibleDescription()
        {
            return _control.AccessibleDescription;
        }

        public void ControlSetAccessibleDescription(string obj)
        {
            _control.AccessibleDescription = obj;
        }

        public string ControlGetAccessibleName()
        {
            return _control.AccessibleName;
        }

        public void ControlSetAccessibleName(string obj)
        {
            _control.AccessibleName = obj;
        }

        public DNPoint ControlGetAutoScrollOffset()
        {
            return _control.AutoScrollOffset.ToDNPoint();
        }

        public void ControlSetAutoScrollOffset(DNPoint obj)
        {
            _control.AutoScrollOffset = obj.Point;
        }

        public DNColor ControlGetBackColor()
        {
            return _control.BackColor.ToDNColor();
        }

        public void ControlSetBackColor(DNColor obj)
        {
            _control.BackColor = obj.Color;
        }

        public DNImage ControlGetBackgroundImage()
        {
            return _control.BackgroundImage.ToDNImage();
        }

        public void ControlSetBackgroundImage(DNImage obj)
        {
            _control.BackgroundImage = obj.Image;
        }

        public DNEnumImageLayout ControlGetBackgroundImageLayout()
        {
            return _control.BackgroundImageLayout.ToDNEnumImageLayout();
        }

        public void ControlSetBackgroundImageLayout(DNEnumImageLayout obj)
        {
            _control.BackgroundImageLayout = obj.ToImageLayout();
        }

        /// <summary>
        /// CanFocus, CanSelect, ContainsFocus and Focused are read-only on the PictureBox, so they
        /// have getters only.
        /// </summary>
        public bool ControlGetCanFocus()
        {
            return _control.CanFocus;
        }

        public bool ControlGetCanSelect()
        {
            return _control.CanSelect;
        }

        public bool ControlGetCapture()
        {
            return _control.Capture;
        }

        /// <summary>
        /// Setting Capture to true routes mouse input to the inner PictureBox even while the
        /// pointer is outside it. The change raises MouseCaptureChanged.
        /// </summary>
        public void ControlSetCapture(bool obj)
        {
            _control.Capture = obj;
        }

        public bool ControlGetContainsFocus()
        {
            return _control.ContainsFocus;
        }

        public bool ControlGetEnabled()
        {
            return _control.Enabled;
        }

        public void ControlSetEnabled(bool obj)
        {
            _control.Enabled = obj;
        }

        public bool ControlGetFocused()
        {
            return _control.Focused;
        }

        /// <summary>
        /// Disposes the designer container when disposing is true and it exists, then lets
        /// UserControl dispose its child controls, including the inner PictureBox.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the inner PictureBox and docks it with Fill, so it always covers the whole
        /// UserControl. The 150 by 150 size is only the starting value before docking resizes it.
        /// SuspendLayout and ResumeLayout(false) batch these changes into a single layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this._control = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();

            this._control.Dock = System.Windows.Forms.DockStyle.Fill;
            this._control.Location = new System.Drawing.Point(0, 0);
            this._control.Name = "_control";
            this._control.Size = new System.Drawing.Size(150, 150);
            this._control.TabIndex = 0;
            this._control.TabStop = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._control);
            this.Name = "DNGPictureBox";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns false for non-drag args, an empty format, missing data, or data that is not a
        /// DataObject. Only a DataObject is queried, so other IDataObject implementations always
        /// report false. For example, ContainsText(e, true) reaches
        /// GetDataObject.GetDataPresent(DataFormats.Text, true).
        /// </summary>
        public bool GetDataPresent(DNEventArgs e, string format, bool autoConvert)
        {
            System.Windows.Forms.DragEventArgs dragEventArgs;
            if (!e.IsDragEventArgs)
                return false;
            if (string.IsNullOrEmpty(format))
                return false;
            dragEventArgs = e.GetDragEventArgs;
            if (dragEventArgs?.Data != null && dragEventArgs.Data is System.Windows.Forms.DataObject dataObject2)
            {
                return dataObject2.GetDataPresent(format, autoConvert);
            }
            return false;
        }

        /// <summary>
        /// Lists every format name in the drag data, one per line, separated by CRLF. It accepts
        /// any IDataObject, not only DataObject, and returns an empty string for non-drag args or
        /// missing data. For example, data offering two formats yields the two names with a single
        /// CRLF between them.
        /// </summary>
        public string GetDataFormats(DNEventArgs e)
        {
            System.Windows.Forms.DragEventArgs dragEventArgs;
            if (!e.IsDragEventArgs)
                return "";
            dragEventArgs = e.GetDragEventArgs;
            if (dragEventArgs?.Data == null)
                return "";
            string data = string.Join("\r\n", dragEventArgs.Data.GetFormats());
            return data;
        }

        /// <summary>
        /// Same as GetDataFormats but passes true to GetFormats, which also lists the formats the
        /// data can be converted to.
        /// </summary>
        public string GetDataFormatsAuto(DNEventArgs e)
        {
            System.Windows.Forms.DragEventArgs dragEventArgs;
            if (!e.IsDragEventArgs)
                return "";
            dragEventArgs = e.GetDragEventArgs;
            if (dragEventArgs?.Data == null)
                return "";
            string data = string.Join("\r\n", dragEventArgs.Data.GetFormats(true));
            return data;
        }

        /// <summary>
        /// Sets the drop effect when the format is empty, which accepts any data, or when the data
        /// offers that format. For example, with format FileDrop and files being dragged, Effect is
        /// set and the result is true. With only text dragged, Effect is left unchanged and the
        /// result is false. The effect matters in DragEnter and DragOver, where it decides whether
        /// a drop is allowed.
        /// </summary>
        public bool SetDragDropEffects(DNEventArgs e, string format, DNEnumDragDropEffects effects)
        {
            System.Windows.Forms.DragEventArgs dragEventArgs;
            if (!e.IsDragEventArgs)
                return false;
            dragEventArgs = e.GetDragEventArgs;
            if (dragEventArgs?.Data == null)
                return false;
            if (string.IsNullOrEmpty(format) || (!string.IsNullOrEmpty(format) && dragEventArgs.Data.GetDataPresent(format)))
            {
                dragEventArgs.Effect = effects.ToDragDropEffects();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The Contains methods below each call GetDataPresent with one fixed format name, so they
        /// share its false results for non-drag args and non-DataObject data.
        /// </summary>
        public bool ContainsImage(DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, System.Windows.Forms.DataFormats.Bitmap, autoConvert);
        }

        public bool ContainsFileDropList(DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, System.Windows.Forms.DataFormats.FileDrop, autoConvert);
        }

        public bool ContainsOemText(DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, System.Windows.Forms.DataFormats.OemText, autoConvert);
        }

        public bool ContainsText(DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, System.Windows.Forms.DataFormats.Text, autoConvert);
        }

        public bool ContainsUnicodeText(DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, System.Windows.Forms.DataFormats.UnicodeText, autoConvert);
        }

        /// <summary>
        /// Checks the wide-character format name first, then the ANSI one. Either being present
        /// yields true.
        /// </summary>
        public bool ContainsUniformResourceLocator(DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, "UniformResourceLocatorW", autoConvert) || GetDataPresent(e, "UniformResourceLocator", autoConvert);
        }

        /// <summary>
        /// File group descriptors describe dragged virtual files, which may have no path on disk.
        /// LoadFileGroupData reads them.
        /// </summary>
        public bool ContainsFileGroupData(DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, "FileGroupDescriptorW", autoConvert) || GetDataPresent(e, "FileGroupDescriptor", autoConvert);
        }

        /// <summary>
        /// Returns the payload only when GetData yields a string. Any other payload type, a missing
        /// format or non-drag args all give null.
        /// </summary>
        public string GetDataUsingString(DNEventArgs e, bool autoConvert, string format)
        {
            System.Windows.Forms.DragEventArgs dragEventArgs;
            object data;
            if (!e.IsDragEventArgs)
                return null;
            if (string.IsNullOrEmpty(format))
                return null;
            dragEventArgs = e.GetDragEventArgs;
            if (dragEventArgs?.Data != null && dragEventArgs.Data is System.Windows.Forms.DataObject dataObject2)
            {
                data = dataObject2.GetData(format, autoConvert);
                if (data is string result)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the bytes only when the payload is a MemoryStream. MemoryStream.ToArray copies
        /// the whole buffer regardless of the stream's current position. Every other case returns
        /// null.
        /// </summary>
        public byte[] GetDataUsingMemoryStreamBinary(DNEventArgs e, bool autoConvert, string format)
        {
            System.Windows.Forms.DragEventArgs dragEventArgs;
            object data;
            if (!e.IsDragEventArgs)
                return null;
            if (string.IsNullOrEmpty(format))
                return null;
            dragEventArgs = e.GetDragEventArgs;
            if (dragEventArgs?.Data == null || !(dragEventArgs.Data is System.Windows.Forms.DataObject dataObject2))
                return null;
            if (dataObject2.GetDataPresent(format, autoConvert))
            {
                data = dataObject2.GetData(format, autoConvert);
                if (data is MemoryStream memoryStream)
                {
                    byte[] result = memoryStream.ToArray();
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns the raw bytes into a string through ConvertEncodingsAsStringUtf8, passing the BOM
        /// flag through. Null bytes, zero bytes or an empty conversion result all return null, so
        /// callers never get an empty string from this method.
        /// </summary>
        public string GetDataUsingMemoryStreamBinaryString(DNEventArgs e, bool autoConvert, string format, bool encoderShouldEmitBom)
        {
            byte[] data;
            data = GetDataUsingMemoryStreamBinary(e, autoConvert, format);
            if (data != null && data.Length > 0)
            {
                string result = data.ConvertEncodingsAsStringUtf8(encoderShouldEmitBom);
                if (!string.IsNullOrEmpty(result))
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Returns the dropped file paths separated by CRLF, for example two paths joined with one
        /// CRLF. Returns an empty string when there is no drag, no DataObject, or an empty file
        /// list.
        /// </summary>
        public string GetFileDropList(DNEventArgs e)
        {
            System.Windows.Forms.DragEventArgs dragEventArgs;
            if (!e.IsDragEventArgs)
                return "";
            dragEventArgs = e.GetDragEventArgs;
            if (dragEventArgs?.Data == null || !(dragEventArgs.Data is System.Windows.Forms.DataObject dataObject2) || !dataObject2.ContainsFileDropList() || dataObject2.GetFileDropList().Count <= 0)
                return "";
            List<string> fileNames = new List<string>();
            foreach (string filename in dataObject2.GetFileDropList())
            {
                fileNames.Add(filename);
            }
            string result = string.Join("\r\n", fileNames);
            return result;
        }

        /// <summary>
        /// The three text getters differ only in the format name passed to GetDataUsingString, so
        /// each returns null unless that format yields a string.
        /// </summary>
        public string GetDataText(DNEventArgs e, bool autoConvert)
        { 
            return GetDataUsingString(e, autoConvert, System.Windows.Forms.DataFormats.Text);
        }

        public string GetDataUnicodeText(DNEventArgs e, bool autoConvert)
        {
            return GetDataUsingString(e, autoConvert, System.Windows.Forms.DataFormats.UnicodeText);
        }

        public string GetDataOemText(DNEventArgs e, bool autoConvert)
        {
            return GetDataUsingString(e, autoConvert, System.Windows.Forms.DataFormats.OemText);
        }

        /// <summary>
        /// Returns null unless the data is a DataObject whose own ContainsImage check passes. The
        /// autoConvert argument affects only the GetData call that reads the Bitmap format.
        /// </summary>
        public DNImage GetDataImage(DNEventArgs e, bool autoConvert)
        {
            System.Windows.Forms.DragEventArgs dragEventArgs;
            if (!e.IsDragEventArgs)
                return null;
            dragEventArgs = e.GetDragEventArgs;
            if (dragEventArgs?.Data == null || !(dragEventArgs.Data is System.Windows.Forms.DataObject dataObject2) || !dataObject2.ContainsImage())
                return null;
            Image image = (Image)dataObject2.GetData(System.Windows.Forms.DataFormats.Bitmap, autoConvert);
            return image.ToDNImage();
        }

        /// <summary>
        /// Encodes the dragged image as BMP bytes. The null-conditional returns null when
        /// GetDataImage found no image.
        /// </summary>
        public byte[] GetDataImageBmpBinary(DNEventArgs e, bool autoConvert)
        {
            DNImage image = GetDataImage(e, autoConvert);
            return image?.GetImageBmpBinary();
        }

        /// <summary>
        /// Tries the wide-character URL format first and falls back to the ANSI one. Returns null
        /// when neither yields a non-empty string.
        /// </summary>
        public string GetDataUniformResourceLocator(DNEventArgs e, bool autoConvert, bool encoderShouldEmitBom)
        {
            string result;
            result = GetDataUsingMemoryStreamBinaryString(e, autoConvert, "UniformResourceLocatorW", encoderShouldEmitBom);
            if (!string.IsNullOrEmpty(result))
                return result;
            result = GetDataUsingMemoryStreamBinaryString(e, autoConvert, "UniformResourceLocator", encoderShouldEmitBom);
            if (!string.IsNullOrEmpty(result))
                return result;
            return null;
        }

        /// <summary>
        /// Wraps the drag data in a FileGroupDataObject and pairs the descriptor names with the
        /// FileContents streams by position. It returns false, leaving the current list untouched,
        /// when no descriptor is present or either array is empty. The current list is replaced
        /// without closing its streams, so call CleanupFileGroupData first when earlier streams
        /// must be closed.
        /// </summary>
        public bool LoadFileGroupData(DNEventArgs e)
        {
            if (!ContainsFileGroupData(e, true))
                return false;
            if (e?.GetDragEventArgs?.Data == null)
                return false;
            var fileGroupDataObject = new BrasaTec.Common.FileGroupDataObject(e.GetDragEventArgs.Data);
            string[] fileNames;
            MemoryStream[] fileStreams;
            fileNames = (string[])fileGroupDataObject.GetData("FileGroupDescriptorW");
            // Uses the ANSI descriptor only when the wide-character one produced no names.
            if (fileNames.Length == 0)
                fileNames = (string[])fileGroupDataObject.GetData("FileGroupDescriptor");
            fileStreams = (MemoryStream[])fileGroupDataObject.GetData("FileContents");
            if (fileNames.Length == 0 || fileStreams.Length == 0)
            {
                return false;
            }
            else
            {
                // Names and streams must pair one to one. For example, three names and two streams
                // throw ArgumentException, while three and three produce three items.
                if (fileNames.Length != fileStreams.Length)
                    throw new System.ArgumentException($"fileNames.Length != fileStreams.Length\r\nfileNames.Length = {fileNames.Length} || fileStreams.Length = {fileStreams.Length}");

                // A new list replaces the old one rather than being appended to, so the index
                // getters see only this drop.
                _fileGroupDataObjects = new System.Collections.Generic.List<FileGroupDataItem>();
                for (int i = 0; i < fileNames.Length; ++i)
                {
                    _fileGroupDataObjects.Add(new FileGroupDataItem() { FileName = fileNames[i], FileStream = fileStreams[i] });
                }
                return true;
            }
        }

        /// <summary>
        /// Number of items from the last successful load. It is 0 after CleanupFileGroupData.
        /// </summary>
        public int GetFileGroupDataCount
        { 
            get
            {
                return _fileGroupDataObjects.Count;
            }
        }

        /// <summary>
        /// Returns an empty string when the list is empty or the index is not below the count. For
        /// example, with two items, index 1 returns the second name and index 2 returns an empty
        /// string.
        /// </summary>
        public string GetFileGroupDataFileName(int index)
        {
            if (_fileGroupDataObjects.Count > 0 && _fileGroupDataObjects.Count > index)
            {
                return _fileGroupDataObjects[index].FileName;
            }
            else
                return "";
        }

        /// <summary>
        /// Returns the item's bytes through FileGroupDataItem.GetData, or null under the same index
        /// rule as GetFileGroupDataFileName.
        /// </summary>
        public byte[] GetFileGroupDataBinary(int index)
        {
            if (_fileGroupDataObjects.Count > 0 && _fileGroupDataObjects.Count > index)
            {
                return _fileGroupDataObjects[index].GetData();
            }
            else
                return null;
        }

        /// <summary>
        /// Closes each item's stream, then swaps in an empty list. Later count reads return 0, and
        /// the index getters return an empty string or null.
        /// </summary>
        public void CleanupFileGroupData()
        {
            for (int i = 0; i < GetFileGroupDataCount; ++i)
            {
                _fileGroupDataObjects[i].CloseFileStream();
            }
            _fileGroupDataObjects = new List<FileGroupDataItem>();
        }
    }
}
