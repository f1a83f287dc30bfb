/*
 * Puts a WinForms Label, docked to fill, inside a UserControl and exposes it through plain get,
 * set and action methods and through re-raised public events. Each Enable method attaches one
 * private relay to the inner label and uses a flag so it attaches only once. Each relay then
 * raises the matching public event with the label as sender and a new DNEventArgs built from the
 * WinForms arguments. ClearEventHandlers detaches the relays, resets the flags and drops outside
 * subscribers, and the finalizer also calls it. The drag-and-drop helpers read the payload of drag
 * arguments. LoadFileGroupData fills a list of named streams, which the index getters read until
 * CleanupFileGroupData closes them.
 */
using Sys = System;

#region Sys.WinForms.Label 

namespace BrasaTec.CommonUI.Controls
{

    /// <summary>
    /// Every member dereferences _control without a null check. This works because the constructor
    /// calls InitializeComponent, which creates the label before any other member can run.
    /// </summary>
    public class DNGLabel : Sys.Windows.Forms.UserControl
    {

        #region EventHandlers Declarations

        /// <summary>
        /// There is one flag per relayed event, and it records whether that relay is attached to
        /// _control. Repeated Enable calls therefore never add a second subscription, so one
        /// WinForms event cannot raise its public event twice.
        /// </summary>
        private bool _eventHandlersBackgroundImageChangedSet = false;
        private bool _eventHandlersKeyUpSet = false;
        private bool _eventHandlersKeyDownSet = false;
        private bool _eventHandlersKeyPressSet = false;
        private bool _eventHandlersTextAlignChangedSet = false;
        private bool _eventHandlersBackColorChangedSet = false;
        private bool _eventHandlersFontChangedSet = false;
        private bool _eventHandlersForeColorChangedSet = false;
        private bool _eventHandlersTextChangedSet = false;
        private bool _eventHandlersClickSet = false;
        private bool _eventHandlersDragDropSet = false;
        private bool _eventHandlersDragEnterSet = false;
        private bool _eventHandlersDragOverSet = false;
        private bool _eventHandlersDragLeaveSet = false;
        private bool _eventHandlersPaintSet = false;
        private bool _eventHandlersDoubleClickSet = false;
        private bool _eventHandlersEnterSet = false;
        private bool _eventHandlersGotFocusSet = false;
        private bool _eventHandlersLeaveSet = false;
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

        #endregion EventHandlers Declarations

        #region Sys.WinForms Label Declarations

        /// <summary>
        /// This is the label that every wrapper method reads or writes. It is created, docked and
        /// added to this control's Controls collection in InitializeComponent.
        /// </summary>
        private Sys.Windows.Forms.Label _control;
        /// <summary>
        /// Dispose releases this container only when disposing is true and the field is non-null.
        /// </summary>
        private Sys.ComponentModel.IContainer components = null;

        #endregion Sys.WinForms Label Declarations

        public DNGLabel()
            : base()
        {
            // No relays are attached here. A caller must call SetEventHandlers or individual
            // Enable methods before any public event can fire.
            InitializeComponent();
        }

        ~DNGLabel()
        {
            // Any exception from ClearEventHandlers is swallowed here, so it cannot escape the
            // finalizer.
            try
            {
                ClearEventHandlers();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The list starts empty. Until LoadFileGroupData succeeds, GetFileGroupDataCount is 0 and
        /// the index getters return their fallback values.
        /// </summary>
        private System.Collections.Generic.List<BrasaTec.FileGroupDataItem> _fileGroupDataObjects = new System.Collections.Generic.List<BrasaTec.FileGroupDataItem>();

        #region EventHandlers Methods

        /// <summary>
        /// Attaches all 32 relays in one call. Each Enable method checks its own flag, so calling
        /// this again after some relays were enabled adds none of them a second time.
        /// </summary>
        public void SetEventHandlers()
        {
            EnableEventHandlerBackgroundImageChanged();
            EnableEventHandlerKeyUp();
            EnableEventHandlerKeyDown();
            EnableEventHandlerKeyPress();
            EnableEventHandlerTextAlignChanged();
            EnableEventHandlerBackColorChanged();
            EnableEventHandlerFontChanged();
            EnableEventHandlerForeColorChanged();
            EnableEventHandlerTextChanged();
            EnableEventHandlerClick();
            EnableEventHandlerDragDrop();
            EnableEventHandlerDragEnter();
            EnableEventHandlerDragOver();
            EnableEventHandlerDragLeave();
            EnableEventHandlerPaint();
            EnableEventHandlerDoubleClick();
            EnableEventHandlerEnter();
            EnableEventHandlerGotFocus();
            EnableEventHandlerLeave();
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

        public void EnableEventHandlerBackgroundImageChanged()
        {
            // The flag is set to true whether or not this call subscribed, so a second call does
            // nothing. Every Enable method below follows the same pattern for its own event and
            // flag.
            if (!_eventHandlersBackgroundImageChangedSet) _control.BackgroundImageChanged += OnBackgroundImageChanged;
            _eventHandlersBackgroundImageChangedSet = true;
        }
        public void EnableEventHandlerKeyUp()
        {
            // Key events reach this relay only when the inner label itself receives keyboard
            // input.
            if (!_eventHandlersKeyUpSet) _control.KeyUp += OnKeyUp;
            _eventHandlersKeyUpSet = true;
        }
        public void EnableEventHandlerKeyDown()
        {
            if (!_eventHandlersKeyDownSet) _control.KeyDown += OnKeyDown;
            _eventHandlersKeyDownSet = true;
        }
        public void EnableEventHandlerKeyPress()
        {
            if (!_eventHandlersKeyPressSet) _control.KeyPress += OnKeyPress;
            _eventHandlersKeyPressSet = true;
        }
        public void EnableEventHandlerTextAlignChanged()
        {
            if (!_eventHandlersTextAlignChangedSet) _control.TextAlignChanged += OnTextAlignChanged;
            _eventHandlersTextAlignChangedSet = true;
        }
        public void EnableEventHandlerBackColorChanged()
        {
            if (!_eventHandlersBackColorChangedSet) _control.BackColorChanged += OnBackColorChanged;
            _eventHandlersBackColorChangedSet = true;
        }
        public void EnableEventHandlerFontChanged()
        {
            if (!_eventHandlersFontChangedSet) _control.FontChanged += OnFontChanged;
            _eventHandlersFontChangedSet = true;
        }
        public void EnableEventHandlerForeColorChanged()
        {
            if (!_eventHandlersForeColorChangedSet) _control.ForeColorChanged += OnForeColorChanged;
            _eventHandlersForeColorChangedSet = true;
        }
        public void EnableEventHandlerTextChanged()
        {
            if (!_eventHandlersTextChangedSet) _control.TextChanged += OnTextChanged;
            _eventHandlersTextChangedSet = true;
        }
        public void EnableEventHandlerClick()
        {
            if (!_eventHandlersClickSet) _control.Click += OnClick;
            _eventHandlersClickSet = true;
        }
        public void EnableEventHandlerDragDrop()
        {
            // In WinForms, the inner label raises the four drag events only when its AllowDrop is
            // true, which ControlSetAllowDrop sets.
            if (!_eventHandlersDragDropSet) _control.DragDrop += OnDragDrop;
            _eventHandlersDragDropSet = true;
        }
        public void EnableEventHandlerDragEnter()
        {
            if (!_eventHandlersDragEnterSet) _control.DragEnter += OnDragEnter;
            _eventHandlersDragEnterSet = true;
        }
        public void EnableEventHandlerDragOver()
        {
            if (!_eventHandlersDragOverSet) _control.DragOver += OnDragOver;
            _eventHandlersDragOverSet = true;
        }
        public void EnableEventHandlerDragLeave()
        {
            if (!_eventHandlersDragLeaveSet) _control.DragLeave += OnDragLeave;
            _eventHandlersDragLeaveSet = true;
        }
        public void EnableEventHandlerPaint()
        {
            // The relay receives PaintEventArgs. Its Graphics is valid only while the public
            // handlers run synchronously inside this call.
            if (!_eventHandlersPaintSet) _control.Paint += OnPaint;
            _eventHandlersPaintSet = true;
        }
        public void EnableEventHandlerDoubleClick()
        {
            if (!_eventHandlersDoubleClickSet) _control.DoubleClick += OnDoubleClick;
            _eventHandlersDoubleClickSet = true;
        }
        public void EnableEventHandlerEnter()
        {
            if (!_eventHandlersEnterSet) _control.Enter += OnEnter;
            _eventHandlersEnterSet = true;
        }
        public void EnableEventHandlerGotFocus()
        {
            if (!_eventHandlersGotFocusSet) _control.GotFocus += OnGotFocus;
            _eventHandlersGotFocusSet = true;
        }
        public void EnableEventHandlerLeave()
        {
            if (!_eventHandlersLeaveSet) _control.Leave += OnLeave;
            _eventHandlersLeaveSet = true;
        }
        public void EnableEventHandlerLostFocus()
        {
            if (!_eventHandlersLostFocusSet) _control.LostFocus += OnLostFocus;
            _eventHandlersLostFocusSet = true;
        }
        public void EnableEventHandlerMouseClick()
        {
            if (!_eventHandlersMouseClickSet) _control.MouseClick += OnMouseClick;
            _eventHandlersMouseClickSet = true;
        }
        public void EnableEventHandlerMouseDoubleClick()
        {
            if (!_eventHandlersMouseDoubleClickSet) _control.MouseDoubleClick += OnMouseDoubleClick;
            _eventHandlersMouseDoubleClickSet = true;
        }
        public void EnableEventHandlerMouseCaptureChanged()
        {
            if (!_eventHandlersMouseCaptureChangedSet) _control.MouseCaptureChanged += OnMouseCaptureChanged;
            _eventHandlersMouseCaptureChangedSet = true;
        }
        public void EnableEventHandlerMouseDown()
        {
            if (!_eventHandlersMouseDownSet) _control.MouseDown += OnMouseDown;
            _eventHandlersMouseDownSet = true;
        }
        public void EnableEventHandlerMouseEnter()
        {
            if (!_eventHandlersMouseEnterSet) _control.MouseEnter += OnMouseEnter;
            _eventHandlersMouseEnterSet = true;
        }
        public void EnableEventHandlerMouseLeave()
        {
            if (!_eventHandlersMouseLeaveSet) _control.MouseLeave += OnMouseLeave;
            _eventHandlersMouseLeaveSet = true;
        }
        public void EnableEventHandlerMouseHover()
        {
            if (!_eventHandlersMouseHoverSet) _control.MouseHover += OnMouseHover;
            _eventHandlersMouseHoverSet = true;
        }
        public void EnableEventHandlerMouseMove()
        {
            if (!_eventHandlersMouseMoveSet) _control.MouseMove += OnMouseMove;
            _eventHandlersMouseMoveSet = true;
        }
        public void EnableEventHandlerMouseUp()
        {
            if (!_eventHandlersMouseUpSet) _control.MouseUp += OnMouseUp;
            _eventHandlersMouseUpSet = true;
        }
        public void EnableEventHandlerMouseWheel()
        {
            // MouseWheel is subscribed on the inner label, so a wheel message reaches this relay
            // only when the label receives it.
            if (!_eventHandlersMouseWheelSet) _control.MouseWheel += OnMouseWheel;
            _eventHandlersMouseWheelSet = true;
        }
        public void EnableEventHandlerMove()
        {
            if (!_eventHandlersMoveSet) _control.Move += OnMove;
            _eventHandlersMoveSet = true;
        }
        public void EnableEventHandlerResize()
        {
            if (!_eventHandlersResizeSet) _control.Resize += OnResize;
            _eventHandlersResizeSet = true;
        }

        public void ClearEventHandlers()
        {
            // Each relay is removed and its flag reset, so a later Enable call subscribes it
            // again. Removing a delegate that was never added leaves the event unchanged, so this
            // method works whether or not the relays were enabled.
            _control.BackgroundImageChanged -= OnBackgroundImageChanged;
            _eventHandlersBackgroundImageChangedSet = false;
            _control.KeyUp -= OnKeyUp;
            _eventHandlersKeyUpSet = false;
            _control.KeyDown -= OnKeyDown;
            _eventHandlersKeyDownSet = false;
            _control.KeyPress -= OnKeyPress;
            _eventHandlersKeyPressSet = false;
            _control.TextAlignChanged -= OnTextAlignChanged;
            _eventHandlersTextAlignChangedSet = false;
            _control.BackColorChanged -= OnBackColorChanged;
            _eventHandlersBackColorChangedSet = false;
            _control.FontChanged -= OnFontChanged;
            _eventHandlersFontChangedSet = false;
            _control.ForeColorChanged -= OnForeColorChanged;
            _eventHandlersForeColorChangedSet = false;
            _control.TextChanged -= OnTextChanged;
            _eventHandlersTextChangedSet = false;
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
            _control.Enter -= OnEnter;
            _eventHandlersEnterSet = false;
            _control.GotFocus -= OnGotFocus;
            _eventHandlersGotFocusSet = false;
            _control.Leave -= OnLeave;
            _eventHandlersLeaveSet = false;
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
            // Assigning null from inside the class removes every outside subscriber to these
            // events. After re-enabling, callers must subscribe again before anything reaches
            // them.
            EventBackgroundImageChanged = null;
            EventKeyUp = null;
            EventKeyDown = null;
            EventKeyPress = null;
            EventTextAlignChanged = null;
            EventBackColorChanged = null;
            EventFontChanged = null;
            EventForeColorChanged = null;
            EventTextChanged = null;
            EventClick = null;
            EventDragDrop = null;
            EventDragEnter = null;
            EventDragOver = null;
            EventDragLeave = null;
            EventPaint = null;
            EventDoubleClick = null;
            EventEnter = null;
            EventGotFocus = null;
            EventLeave = null;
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
        /// These events are raised with the sender that the relay got from _control. Handlers
        /// therefore see the inner Label as sender, not this wrapper.
        /// </summary>
        public event DNEventHandler EventBackgroundImageChanged;
        public event DNEventHandler EventKeyUp;
        public event DNEventHandler EventKeyDown;
        public event DNEventHandler EventKeyPress;
        public event DNEventHandler EventTextAlignChanged;
        public event DNEventHandler EventBackColorChanged;
        public event DNEventHandler EventFontChanged;
        public event DNEventHandler EventForeColorChanged;
        public event DNEventHandler EventTextChanged;
        public event DNEventHandler EventClick;
        public event DNEventHandler EventDragDrop;
        public event DNEventHandler EventDragEnter;
        public event DNEventHandler EventDragOver;
        public event DNEventHandler EventDragLeave;
        public event DNEventHandler EventPaint;
        public event DNEventHandler EventDoubleClick;
        public event DNEventHandler EventEnter;
        public event DNEventHandler EventGotFocus;
        public event DNEventHandler EventLeave;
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

        private void OnBackgroundImageChanged(object sender, Sys.EventArgs e)
        {
            // With the null-conditional Invoke, the DNEventArgs is built only when the event has a
            // subscriber. When there is none, both the construction and the call are skipped.
            EventBackgroundImageChanged?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnKeyUp(object sender, Sys.Windows.Forms.KeyEventArgs e)
        {
            EventKeyUp?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnKeyDown(object sender, Sys.Windows.Forms.KeyEventArgs e)
        {
            EventKeyDown?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnKeyPress(object sender, Sys.Windows.Forms.KeyPressEventArgs e)
        {
            EventKeyPress?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnTextAlignChanged(object sender, Sys.EventArgs e)
        {
            EventTextAlignChanged?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnBackColorChanged(object sender, Sys.EventArgs e)
        {
            EventBackColorChanged?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnFontChanged(object sender, Sys.EventArgs e)
        {
            EventFontChanged?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnForeColorChanged(object sender, Sys.EventArgs e)
        {
            EventForeColorChanged?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnTextChanged(object sender, Sys.EventArgs e)
        {
            EventTextChanged?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnClick(object sender, Sys.EventArgs e)
        {
            EventClick?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnDragDrop(object sender, Sys.Windows.Forms.DragEventArgs e)
        {
            // The DragEventArgs goes into the DNEventArgs. A handler can then pass that same
            // object to GetDataPresent, SetDragDropEffects and the other helpers below, which read
            // it back through GetDragEventArgs.
            EventDragDrop?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnDragEnter(object sender, Sys.Windows.Forms.DragEventArgs e)
        {
            EventDragEnter?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnDragOver(object sender, Sys.Windows.Forms.DragEventArgs e)
        {
            EventDragOver?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnDragLeave(object sender, Sys.EventArgs e)
        {
            EventDragLeave?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnPaint(object sender, Sys.Windows.Forms.PaintEventArgs e)
        {
            // The wrapped PaintEventArgs belongs to the inner label's paint cycle, so drawing
            // through it paints on the label.
            EventPaint?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnDoubleClick(object sender, Sys.EventArgs e)
        {
            EventDoubleClick?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnEnter(object sender, Sys.EventArgs e)
        {
            EventEnter?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnGotFocus(object sender, Sys.EventArgs e)
        {
            EventGotFocus?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnLeave(object sender, Sys.EventArgs e)
        {
            EventLeave?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnLostFocus(object sender, Sys.EventArgs e)
        {
            EventLostFocus?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseClick(object sender, Sys.Windows.Forms.MouseEventArgs e)
        {
            EventMouseClick?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseDoubleClick(object sender, Sys.Windows.Forms.MouseEventArgs e)
        {
            EventMouseDoubleClick?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseCaptureChanged(object sender, Sys.EventArgs e)
        {
            EventMouseCaptureChanged?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseDown(object sender, Sys.Windows.Forms.MouseEventArgs e)
        {
            EventMouseDown?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseEnter(object sender, Sys.EventArgs e)
        {
            EventMouseEnter?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseLeave(object sender, Sys.EventArgs e)
        {
            EventMouseLeave?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseHover(object sender, Sys.EventArgs e)
        {
            EventMouseHover?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseMove(object sender, Sys.Windows.Forms.MouseEventArgs e)
        {
            EventMouseMove?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseUp(object sender, Sys.Windows.Forms.MouseEventArgs e)
        {
            EventMouseUp?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMouseWheel(object sender, Sys.Windows.Forms.MouseEventArgs e)
        {
            EventMouseWheel?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnMove(object sender, Sys.EventArgs e)
        {
            EventMove?.Invoke(sender, new DNEventArgs(e));
        }
        private void OnResize(object sender, Sys.EventArgs e)
        {
            EventResize?.Invoke(sender, new DNEventArgs(e));
        }

        #endregion EventHandlers Methods

        #region WinForms Label Methods

        public string ControlToString()
        {
            // Returns the inner label's string form, not this wrapper's.
            return _control.ToString();
        }
        public void ControlResetCursor()
        {
            _control.ResetCursor();
        }
        public void ControlResetFont()
        {
            _control.ResetFont();
        }
        public void ControlResetRightToLeft()
        {
            _control.ResetRightToLeft();
        }
        public void ControlRefresh()
        {
            // Refresh invalidates the label and repaints at once. ControlUpdate only paints areas
            // that are already invalid.
            _control.Refresh();
        }
        public void ControlResetText()
        {
            _control.ResetText();
        }
        public DNEnumDragDropEffects ControlDoDragDrop(object data, DNEnumDragDropEffects allowedEffects)
        {
            // The allowed effects are converted to WinForms DragDropEffects before the call. The
            // effect that DoDragDrop returns once the drag ends is converted back. DoDragDrop does
            // not return until the drag operation finishes.
            return _control.DoDragDrop(data, allowedEffects.ToDragDropEffects()).ToDNEnumDragDropEffects();
        }
        public bool ControlFocus()
        {
            // Passes on Focus's result, which is false when the label cannot take focus.
            return _control.Focus();
        }
        public void ControlResetBackColor()
        {
            _control.ResetBackColor();
        }
        public void ControlResetForeColor()
        {
            _control.ResetForeColor();
        }
        public void ControlSelect()
        {
            _control.Select();
        }
        public void ControlUpdate()
        {
            // Update paints pending invalid regions synchronously without invalidating anything
            // new.
            _control.Update();
        }

        #region WinForms Label Properties

        /// <summary>
        /// The property wrappers map one to one onto the label's properties. Enum, image, colour,
        /// point and font values go through To… conversion helpers in both directions.
        /// </summary>
        public bool ControlGetAutoEllipsis()
        {
            return _control.AutoEllipsis;
        }
        public void ControlSetAutoEllipsis(bool obj)
        {
            _control.AutoEllipsis = obj;
        }
        public DNImage ControlGetBackgroundImage()
        {
            // The result comes from ToDNImage applied to the label's current background image,
            // which is null when none has been set.
            return _control.BackgroundImage.ToDNImage();
        }
        public void ControlSetBackgroundImage(DNImage obj)
        {
            // The setter reads obj.Image, so obj must not be null.
            _control.BackgroundImage = obj.Image;
        }
        public DNEnumImageLayout ControlGetBackgroundImageLayout()
        {
            return _control.BackgroundImageLayout.ToDNEnumImageLayout();
        }
        public void ControlSetBackgroundImageLayout(DNEnumImageLayout obj)
        {
            // The wrapper enum is converted to ImageLayout before assignment, and the getter
            // converts back the same way.
            _control.BackgroundImageLayout = obj.ToImageLayout();
        }
        public DNEnumBorderStyle ControlGetBorderStyle()
        {
            return _control.BorderStyle.ToDNEnumBorderStyle();
        }
        public void ControlSetBorderStyle(DNEnumBorderStyle obj)
        {
            _control.BorderStyle = obj.ToBorderStyle();
        }
        public DNEnumFlatStyle ControlGetFlatStyle()
        {
            return _control.FlatStyle.ToDNEnumFlatStyle();
        }
        public void ControlSetFlatStyle(DNEnumFlatStyle obj)
        {
            _control.FlatStyle = obj.ToFlatStyle();
        }
        public DNImage ControlGetImage()
        {
            return _control.Image.ToDNImage();
        }
        public void ControlSetImage(DNImage obj)
        {
            _control.Image = obj.Image;
        }
        public int ControlGetImageIndex()
        {
            return _control.ImageIndex;
        }
        public void ControlSetImageIndex(int obj)
        {
            // ImageIndex and ImageKey both select from the label's ImageList, and the label draws
            // the selected entry.
            _control.ImageIndex = (int)obj;
        }
        public string ControlGetImageKey()
        {
            return _control.ImageKey;
        }
        public void ControlSetImageKey(string obj)
        {
            _control.ImageKey = obj;
        }
        public DNEnumContentAlignment ControlGetImageAlign()
        {
            return _control.ImageAlign.ToDNEnumContentAlignment();
        }
        public void ControlSetImageAlign(DNEnumContentAlignment obj)
        {
            _control.ImageAlign = obj.ToContentAlignment();
        }
        public bool ControlGetTabStop()
        {
            return _control.TabStop;
        }
        public void ControlSetTabStop(bool obj)
        {
            _control.TabStop = obj;
        }
        public DNEnumContentAlignment ControlGetTextAlign()
        {
            return _control.TextAlign.ToDNEnumContentAlignment();
        }
        public void ControlSetTextAlign(DNEnumContentAlignment obj)
        {
            _control.TextAlign = obj.ToContentAlignment();
        }
        public string ControlGetText()
        {
            return _control.Text;
        }
        public void ControlSetText(string obj)
        {
            // Setting text raises TextChanged on the label. The relay forwards it as
            // EventTextChanged once that relay is enabled.
            _control.Text = obj;
        }
        public bool ControlGetUseCompatibleTextRendering()
        {
            // When this is true, the label draws text with GDI+ Graphics; when false, it uses GDI
            // TextRenderer. Changing it alters measurement and appearance.
            return _control.UseCompatibleTextRendering;
        }
        public void ControlSetUseCompatibleTextRendering(bool obj)
        {
            _control.UseCompatibleTextRendering = obj;
        }

        #endregion WinForms Label Properties

        #endregion WinForms Label Methods

        #region WinForms Control Properties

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
        public bool ControlGetAllowDrop()
        {
            return _control.AllowDrop;
        }
        public void ControlSetAllowDrop(bool obj)
        {
            // Must be true for the inner label to raise the drag events that feed the
            // drag-and-drop helpers.
            _control.AllowDrop = obj;
        }
        public DNPoint ControlGetAutoScrollOffset()
        {
            return _control.AutoScrollOffset.ToDNPoint();
        }
        public void ControlSetAutoScrollOffset(DNPoint obj)
        {
            // DNPoint is unwrapped through its Point member, so obj must not be null.
            _control.AutoScrollOffset = obj.Point;
        }
        public DNColor ControlGetBackColor()
        {
            return _control.BackColor.ToDNColor();
        }
        public void ControlSetBackColor(DNColor obj)
        {
            // Assigning raises BackColorChanged on the label, which is relayed when
            // EventBackColorChanged's relay is enabled.
            _control.BackColor = obj.Color;
        }
        public bool ControlGetCanFocus()
        {
            // CanFocus and CanSelect are read-only, so no setters exist for them.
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
        public void ControlSetCapture(bool obj)
        {
            // When true, the label receives mouse input until capture is released.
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
        public DNFont ControlGetFont()
        {
            return _control.Font.ToDNFont();
        }
        public void ControlSetFont(DNFont obj)
        {
            // The font is taken from obj.Font, and assigning it raises FontChanged on the label.
            _control.Font = obj.Font;
        }
        public DNColor ControlGetForeColor()
        {
            return _control.ForeColor.ToDNColor();
        }
        public void ControlSetForeColor(DNColor obj)
        {
            _control.ForeColor = obj.Color;
        }
        public DNEnumRightToLeft ControlGetRightToLeft()
        {
            return _control.RightToLeft.ToDNEnumRightToLeft();
        }
        public void ControlSetRightToLeft(DNEnumRightToLeft obj)
        {
            // RightToLeft goes through the same enum conversion pair as the other enum properties.
            _control.RightToLeft = obj.ToRightToLeft();
        }

        #endregion WinForms Control Properties

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // The inner label is a child in Controls, so base.Dispose disposes it along with this
            // control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is built inside SuspendLayout/ResumeLayout(false), so layout is not performed
        /// for each property set. DockStyle.Fill makes the label cover the whole UserControl, which
        /// means the 124 by 41 size lasts only until docking applies.
        /// </summary>
        private void InitializeComponent()
        {
            _control = new Sys.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _control 
            // 
            _control.Dock = Sys.Windows.Forms.DockStyle.Fill;
            _control.Location = new Sys.Drawing.Point(0, 0);
            _control.Name = "_control";
            _control.Size = new Sys.Drawing.Size(124, 41);
            _control.TabIndex = 0;
            // 
            // DNGLabel 
            // 
            this.AutoScaleDimensions = new Sys.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = Sys.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(_control);
            this.Name = "DNGLabel";
            this.ResumeLayout(false);
        }

        #endregion

        #region Extra Methods, Properties, Etc

        #region Drag And Drop

        /// <summary>
        /// Answers only for drag arguments whose Data is a WinForms DataObject. A non-drag
        /// argument, an empty format or any other IDataObject yields false. With autoConvert true,
        /// the DataObject can also report formats it is able to convert its data to.
        /// </summary>
        public bool GetDataPresent(DNEventArgs e, string format, bool autoConvert)
        {
            Sys.Windows.Forms.DragEventArgs DragEventArgs;
            Sys.Windows.Forms.DataObject wDataObject = null;

            if (!e.IsDragEventArgs) return false;
            if (string.IsNullOrEmpty(format)) return false;
            DragEventArgs = e.GetDragEventArgs;

            // The pattern match also covers a null DragEventArgs or null Data by leaving
            // wDataObject null, which then falls through to false.
            if (DragEventArgs?.Data is Sys.Windows.Forms.DataObject dataObj)
            {
                wDataObject = dataObj;
            }

            if (wDataObject != null)
            {
                return wDataObject.GetDataPresent(format, autoConvert);
            }

            return false;
        }
        /// <summary>
        /// Lists every format name on the data, joined with CRLF. For example, formats Text and
        /// UnicodeText give "Text\r\nUnicodeText". Unlike GetDataPresent, this accepts any
        /// IDataObject. Non-drag arguments or missing data give an empty string.
        /// </summary>
        public string GetDataFormats(DNEventArgs e)
        {
            if (!e.IsDragEventArgs) return "";
            Sys.Windows.Forms.DragEventArgs DragEventArgs;
            DragEventArgs = e.GetDragEventArgs;
            if (DragEventArgs?.Data == null) return "";
            string wFormats = string.Join("\r\n", DragEventArgs.Data.GetFormats());
            return wFormats;
        }
        public string GetDataFormatsAuto(DNEventArgs e)
        {
            if (!e.IsDragEventArgs) return "";
            Sys.Windows.Forms.DragEventArgs DragEventArgs;
            DragEventArgs = e.GetDragEventArgs;
            if (DragEventArgs?.Data == null) return "";
            // GetFormats(true) also lists formats reachable by conversion, so this list can be
            // longer than GetDataFormats returns.
            string wFormats = string.Join("\r\n", DragEventArgs.Data.GetFormats(true));
            return wFormats;
        }
        /// <summary>
        /// With a null or empty format, the effect is set unconditionally. Otherwise it is set only
        /// when the data holds that format. Returns true exactly when Effect was written, which is
        /// what decides the drop cursor when called from DragEnter or DragOver.
        /// </summary>
        public bool SetDragDropEffects(DNEventArgs e, string format, DNEnumDragDropEffects effects)
        {
            if (!e.IsDragEventArgs) return false;
            Sys.Windows.Forms.DragEventArgs DragEventArgs;
            DragEventArgs = e.GetDragEventArgs;
            if (DragEventArgs?.Data == null) return false;

            if (string.IsNullOrEmpty(format) || (!string.IsNullOrEmpty(format) 
                && DragEventArgs.Data.GetDataPresent(format)))
            {
                DragEventArgs.Effect = effects.ToDragDropEffects();
                return true;
            }
            return false;
        }
        public bool ContainsImage(DNEventArgs e, bool autoConvert)
        {
            // Each Contains helper is a single GetDataPresent call with a fixed format name. All
            // of them therefore share its rules for non-drag arguments and non-DataObject data.
            return this.GetDataPresent(e, Sys.Windows.Forms.DataFormats.Bitmap, autoConvert);
        }
        public bool ContainsFileDropList(DNEventArgs e, bool autoConvert)
        {
            return this.GetDataPresent(e, Sys.Windows.Forms.DataFormats.FileDrop, autoConvert);
        }
        public bool ContainsOemText(DNEventArgs e, bool autoConvert)
        {
            return this.GetDataPresent(e, Sys.Windows.Forms.DataFormats.OemText, autoConvert);
        }
        public bool ContainsText(DNEventArgs e, bool autoConvert)
        {
            return this.GetDataPresent(e, Sys.Windows.Forms.DataFormats.Text, autoConvert);
        }
        public bool ContainsUnicodeText(DNEventArgs e, bool autoConvert)
        {
            return this.GetDataPresent(e, Sys.Windows.Forms.DataFormats.UnicodeText, autoConvert);
        }
        public bool ContainsUniformResourceLocator(DNEventArgs e, bool autoConvert)
        {
            // The wide-character name is checked first and the narrow name second. The result is
            // true if either is present.
            return this.GetDataPresent(e, "UniformResourceLocatorW", autoConvert) 
                || this.GetDataPresent(e, "UniformResourceLocator", autoConvert);
        }
        public bool ContainsFileGroupData(DNEventArgs e, bool autoConvert)
        {
            // LoadFileGroupData calls this with autoConvert true as its first gate.
            return this.GetDataPresent(e, "FileGroupDescriptorW", autoConvert) 
                || this.GetDataPresent(e, "FileGroupDescriptor", autoConvert);
        }
        /// <summary>
        /// Returns text only when GetData yields a string. Absent formats, non-string payloads,
        /// non-DataObject data and non-drag arguments all give null, not an empty string.
        /// </summary>
        public string GetDataUsingString(DNEventArgs e, bool autoConvert, string format)
        {
            Sys.Windows.Forms.DragEventArgs DragEventArgs;
            Sys.Windows.Forms.DataObject wDataObject = null;

            if (!e.IsDragEventArgs) return null;
            if (string.IsNullOrEmpty(format)) return null;
            DragEventArgs = e.GetDragEventArgs;

            if (DragEventArgs?.Data is Sys.Windows.Forms.DataObject dataObj)
            {
                wDataObject = dataObj;
            }

            if (wDataObject != null)
            {
                object wData = wDataObject.GetData(format, autoConvert);
                if (wData is string type)
                {
                    return type;
                }
            }
            return null;
        }
        /// <summary>
        /// Checks presence before GetData, then accepts only a MemoryStream payload. Any other type
        /// or a missing format gives null.
        /// </summary>
        public byte[] GetDataUsingMemoryStreamBinary(DNEventArgs e, bool autoConvert, string format)
        {
            Sys.Windows.Forms.DragEventArgs DragEventArgs;
            Sys.Windows.Forms.DataObject wDataObject = null;

            if (!e.IsDragEventArgs) return null;
            if (string.IsNullOrEmpty(format)) return null;
            DragEventArgs = e.GetDragEventArgs;

            if (DragEventArgs?.Data is Sys.Windows.Forms.DataObject dataObj)
            {
                wDataObject = dataObj;
            }

            if (wDataObject == null) return null;
            if (wDataObject.GetDataPresent(format, autoConvert))
            {
                object value = wDataObject.GetData(format, autoConvert);
                if (value is Sys.IO.MemoryStream stream)
                {
                    // ToArray copies the whole stream contents regardless of its current Position.
                    byte[] wBuff = stream.ToArray();
                    return wBuff;
                }
            }

            return null;
        }
        /// <summary>
        /// Passes the bytes and the BOM flag to Sys.Extensions.ConvertEncodingsAsStringUtf8. An
        /// empty buffer and an empty result both become null, so callers test a single value.
        /// </summary>
        public string GetDataUsingMemoryStreamBinaryString(DNEventArgs e, bool autoConvert, string format, bool encoderShouldEmitBom)
        {
            byte[] wBuff = this.GetDataUsingMemoryStreamBinary(e, autoConvert, format);
            if (wBuff != null && wBuff.Length != 0)
            {
                string wText = Sys.Extensions.ConvertEncodingsAsStringUtf8(wBuff, encoderShouldEmitBom);
                if (!string.IsNullOrEmpty(wText)) return wText;
            }
            return null;
        }
        /// <summary>
        /// Returns an empty string, not null, when there is no list. The string getters above
        /// return null in that case instead.
        /// </summary>
        public string GetFileDropList(DNEventArgs e)
        {
            Sys.Windows.Forms.DragEventArgs DragEventArgs;
            Sys.Windows.Forms.DataObject wDataObject = null;

            if (!e.IsDragEventArgs) return "";
            DragEventArgs = e.GetDragEventArgs;

            if (DragEventArgs?.Data is Sys.Windows.Forms.DataObject dataObj)
            {
                wDataObject = dataObj;
            }

            // Non-drag data, non-DataObject data, no file drop list and an empty list all end here
            // with an empty string.
            if (wDataObject is null || !wDataObject.ContainsFileDropList()
                    || wDataObject.GetFileDropList().Count <= 0)
            {
                return "";
            }

            System.Collections.Generic.List<string> wFileLIst = new System.Collections.Generic.List<string>();
            foreach (string wFile in wDataObject.GetFileDropList())
            {
                wFileLIst.Add(wFile);
            }

            // Paths are joined with CRLF. For example, two dropped files a.txt and b.txt in one
            // folder give their two full paths on separate lines.
            string wFiles = string.Join("\r\n", wFileLIst);
            return wFiles;
        }
        public string GetDataText(DNEventArgs e, bool autoConvert)
        {
            // The three text getters differ only in the format name handed to GetDataUsingString.
            return GetDataUsingString(e, autoConvert, Sys.Windows.Forms.DataFormats.Text);
        }
        public string GetDataUnicodeText(DNEventArgs e, bool autoConvert)
        {
            return GetDataUsingString(e, autoConvert, Sys.Windows.Forms.DataFormats.UnicodeText);
        }
        public string GetDataOemText(DNEventArgs e, bool autoConvert)
        {
            return GetDataUsingString(e, autoConvert, Sys.Windows.Forms.DataFormats.OemText);
        }
        public DNImage GetDataImage(DNEventArgs e, bool autoConvert)
        {
            Sys.Windows.Forms.DragEventArgs DragEventArgs;
            Sys.Windows.Forms.DataObject wDataObject = null;

            if (!e.IsDragEventArgs) return null;
            DragEventArgs = e.GetDragEventArgs;

            if (DragEventArgs?.Data is Sys.Windows.Forms.DataObject dataObj)
            {
                wDataObject = dataObj;
            }

            // DataObject.ContainsImage gates the read before the Bitmap format is fetched with the
            // caller's autoConvert.
            if (wDataObject is null || !wDataObject.ContainsImage())
            {
                return null;
            }

            // The fetched Bitmap object is cast to Image and then wrapped by ToDNImage.
            Sys.Drawing.Image wImage = (System.Drawing.Image)wDataObject.GetData(Sys.Windows.Forms.DataFormats.Bitmap, autoConvert);
            return wImage.ToDNImage();
        }
        public byte[] GetDataImageBmpBinary(DNEventArgs e, bool autoConvert)
        {
            DNImage wObject = this.GetDataImage(e, autoConvert);
            // A null result from GetDataImage is passed on as null.
            return wObject?.GetImageBmpBinary();
        }
        public string GetDataUniformResourceLocator(DNEventArgs e, bool autoConvert, bool encoderShouldEmitBom)
        {
            // The wide format is tried before the narrow one, and the first non-empty text is
            // returned. Both attempts use the same BOM flag, and null means neither gave text.
            string wUrlw = this.GetDataUsingMemoryStreamBinaryString(e, autoConvert, "UniformResourceLocatorW", encoderShouldEmitBom);
            if (!string.IsNullOrEmpty(wUrlw)) return wUrlw;
            string wUrl = this.GetDataUsingMemoryStreamBinaryString(e, autoConvert, "UniformResourceLocator", encoderShouldEmitBom);
            if (!string.IsNullOrEmpty(wUrl)) return wUrl;
            return null;
        }
        public bool LoadFileGroupData(DNEventArgs e)
        {

            // This gate goes through GetDataPresent, so non-drag arguments and data that is not a
            // DataObject return false here.
            if (!ContainsFileGroupData(e, true)) return false;
            if (e?.GetDragEventArgs?.Data == null) return false;

            // FileGroupDataObject receives the raw IDataObject from the drag event, and names and
            // streams are read through it.
            BrasaTec.Common.FileGroupDataObject fileDataObject = new BrasaTec.Common.FileGroupDataObject(e.GetDragEventArgs.Data);

            string[] fileNames = (string[])fileDataObject.GetData("FileGroupDescriptorW");
            // When the wide descriptor yields no names, the narrow descriptor is read instead.
            if (fileNames.Length == 0) fileNames = (string[])fileDataObject.GetData("FileGroupDescriptor");

            Sys.IO.MemoryStream[] fileStreams = (Sys.IO.MemoryStream[])fileDataObject.GetData("FileContents");

            // An empty name list or stream list returns false before the stored list is touched,
            // so earlier loaded items stay readable.
            if (fileNames.Length == 0 || fileStreams.Length == 0)
            {
                return false;
            }

            // Names and streams are paired by position, so the counts must match. For example, 3
            // names and 2 streams throw an ArgumentException that reports both lengths.
            if (fileNames.Length != fileStreams.Length)
            {
                throw new System.ArgumentException(string.Format(
                    "fileNames.Length != fileStreams.Length\r\n" +
                    "fileNames.Length = {0} || fileStreams.Length = {1}", fileNames.Length, fileStreams.Length));
            }

            // The stored list is replaced with a fresh one, and item wx holds name wx together
            // with stream wx.
            _fileGroupDataObjects = new System.Collections.Generic.List<BrasaTec.FileGroupDataItem>();
            for (int wx = 0; wx < fileNames.Length; wx++)
            {
                _fileGroupDataObjects.Add(new BrasaTec.FileGroupDataItem()
                {
                    FileName = fileNames[wx],
                    FileStream = fileStreams[wx]
                });
            }

            return true;
        }
        /// <summary>
        /// Reports how many items the last successful load or cleanup left in the list.
        /// </summary>
        public int GetFileGroupDataCount
        {
            get
            {
                return this._fileGroupDataObjects.Count;
            }
        }
        public string GetFileGroupDataFileName(int index)
        {
            // An index at or past the count gives an empty string. For example, with 2 items,
            // index 2 returns "".
            if (this._fileGroupDataObjects.Count > 0 && this._fileGroupDataObjects.Count > index)
            {
                return this._fileGroupDataObjects[index].FileName;
            }
            return "";
        }
        public byte[] GetFileGroupDataBinary(int index)
        {
            // An index at or past the count gives null. Otherwise the item's GetData result is
            // returned.
            if (this._fileGroupDataObjects.Count > 0 && this._fileGroupDataObjects.Count > index)
            {
                return this._fileGroupDataObjects[index].GetData();
            }
            return null;
        }
        public void CleanupFileGroupData()
        {
            // CloseFileStream runs on each item in turn. The bound is re-read from
            // GetFileGroupDataCount on each pass.
            for (int wx = 0; wx < GetFileGroupDataCount; wx++)
            {
                _fileGroupDataObjects[wx].CloseFileStream();
            }
            // Swapping in an empty list sets the count to 0, so the index getters return their
            // fallback values until the next load.
            _fileGroupDataObjects = new System.Collections.Generic.List<BrasaTec.FileGroupDataItem>();
        }
        #endregion Drag And Drop

        #endregion Extra Methods, Properties, Etc
    }
}

#endregion Sys.WinForms.Label 
