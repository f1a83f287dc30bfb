using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace BrasaTec.CommonUI.Controls
{
    /// <summary>
    /// This code wraps a System.Windows.Forms.GroupBox.
    /// 
    /// It was given a few extra methods to aid in Visual Basic
    /// development.
    /// </summary>
    public class DNGGroupBox : UserControl
    {
        #region event handler state variables
        //
        // define bools to check what has been set as to not enable
        // multiple event handler registrations and cause all event
        // handlers to get called again.
        //
        private bool _eventHandlersClickSet;
        /// <summary>
        /// These flags are set by the Enable methods and reset by ClearEventHandlers.
        /// </summary>
        private bool _eventHandlersMouseClickSet;
        private bool _eventHandlersDoubleClickSet;
        private bool _eventHandlersMouseDoubleClickSet;
        private bool _eventHandlersKeyUpSet;
        private bool _eventHandlersKeyDownSet;
        private bool _eventHandlersKeyPressSet;
        private bool _eventHandlersMouseDownSet;
        private bool _eventHandlersMouseUpSet;
        private bool _eventHandlersMouseMoveSet;
        private bool _eventHandlersMouseEnterSet;
        private bool _eventHandlersMouseLeaveSet;
        private bool _eventHandlersBackColorChangedSet;
        private bool _eventHandlersBackgroundImageChangedSet;
        private bool _eventHandlersFontChangedSet;
        private bool _eventHandlersForeColorChangedSet;
        private bool _eventHandlersTextChangedSet;
        private bool _eventHandlersDragDropSet;
        private bool _eventHandlersDragEnterSet;
        private bool _eventHandlersDragOverSet;
        private bool _eventHandlersDragLeaveSet;
        private bool _eventHandlersPaintSet;
        private bool _eventHandlersEnterSet;
        private bool _eventHandlersGotFocusSet;
        private bool _eventHandlersLeaveSet;
        private bool _eventHandlersLostFocusSet;
        private bool _eventHandlersMouseCaptureChangedSet;
        private bool _eventHandlersMouseHoverSet;
        private bool _eventHandlersMouseWheelSet;
        private bool _eventHandlersMoveSet;
        private bool _eventHandlersResizeSet;
        #endregion

        /// <summary>
        /// This value gets set when the constructor gets called.
        /// </summary>
        private GroupBox _control; // gets instanced in constructor
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// This value will be used during the drag and drop process for storage
        /// of the objects that wee interested in obtaining.
        /// </summary>
        private List<FileGroupDataItem> _fileGroupDataObjects = new List<FileGroupDataItem>();
        /// <summary>
        /// InitializeComponent creates _control. Every wrapper method dereferences it, so it has to
        /// run before anything else touches the instance.
        /// </summary>
        public DNGGroupBox()
        {
            InitializeComponent();
        }

        #region event handlers
        /// <summary>
        /// Calls Clear which will cleanup event handlers.
        /// </summary>
        ~DNGGroupBox()
        {
            // Exceptions are swallowed here because one that escapes a finalizer ends the process.
            try
            {
                ClearEventHandlers();
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method will setup all event handlers
        /// 
        /// This method needs to be called in OnLoad like it is shown in :
        /// 
        ///      _DNGGroupBox.SetEventHandlers();
        /// </summary>
        public void SetEventHandlers()
        {
            // Each call is independent and guarded by its own flag. Calling SetEventHandlers more
            // than once attaches nothing twice, and the order of the calls has no effect.
            EnableEventHandlerClick();
            EnableEventHandlerMouseClick();
            EnableEventHandlerDoubleClick();
            EnableEventHandlerMouseDoubleClick();
            EnableEventHandlerKeyUp();
            EnableEventHandlerKeyDown();
            EnableEventHandlerKeyPress();
            EnableEventHandlerMouseDown();
            EnableEventHandlerMouseUp();
            EnableEventHandlerMouseMove();
            EnableEventHandlerMouseEnter();
            EnableEventHandlerMouseLeave();
            EnableEventHandlerBackColorChanged();
            EnableEventHandlerBackgroundImageChanged();
            EnableEventHandlerFontChanged();
            EnableEventHandlerForeColorChanged();
            EnableEventHandlerTextChanged();
            EnableEventHandlerDragDrop();
            EnableEventHandlerDragEnter();
            EnableEventHandlerDragOver();
            EnableEventHandlerDragLeave();
            EnableEventHandlerPaint();
            EnableEventHandlerEnter();
            EnableEventHandlerGotFocus();
            EnableEventHandlerLeave();
            EnableEventHandlerLostFocus();
            EnableEventHandlerMouseCaptureChanged();
            EnableEventHandlerMouseHover();
            EnableEventHandlerMouseWheel();
            EnableEventHandlerMove();
            EnableEventHandlerResize();
        }

        //
        // enables events for visual basic
        //

        /// <summary>
        /// Enables Click Event
        /// </summary>
        public void EnableEventHandlerClick()
        {
            // Without this flag a second call would attach OnClick again, and each Click would
            // then raise EventClick twice. The same pattern guards every Enable method below.
            if (_eventHandlersClickSet == false)
                _control.Click += OnClick;
            _eventHandlersClickSet = true;
        }
        /// <summary>
        /// Enables MouseClick Event
        /// </summary>
        public void EnableEventHandlerMouseClick()
        {
            if (_eventHandlersMouseClickSet == false)
                _control.MouseClick += OnMouseClick;
            _eventHandlersMouseClickSet = true;
        }
        /// <summary>
        /// Enables DoubleClick Event
        /// </summary>
        public void EnableEventHandlerDoubleClick()
        {
            if (_eventHandlersDoubleClickSet == false)
                _control.DoubleClick += OnDoubleClick;
            _eventHandlersDoubleClickSet = true;
        }
        /// <summary>
        /// Enables MouseDoubleClick Event
        /// </summary>
        public void EnableEventHandlerMouseDoubleClick()
        {
            if (_eventHandlersMouseDoubleClickSet == false)
                _control.MouseDoubleClick += OnMouseDoubleClick;
            _eventHandlersMouseDoubleClickSet = true;
        }
        /// <summary>
        /// Enables KeyUp Event
        /// </summary>
        public void EnableEventHandlerKeyUp()
        {
            if (_eventHandlersKeyUpSet == false)
                _control.KeyUp += OnKeyUp;
            _eventHandlersKeyUpSet = true;
        }
        /// <summary>
        /// Enables KeyDown Event
        /// </summary>
        public void EnableEventHandlerKeyDown()
        {
            if (_eventHandlersKeyDownSet == false)
                _control.KeyDown += OnKeyDown;
            _eventHandlersKeyDownSet = true;
        }
        /// <summary>
        /// Enables KeyPress Event
        /// </summary>
        public void EnableEventHandlerKeyPress()
        {
            if (_eventHandlersKeyPressSet == false)
                _control.KeyPress += OnKeyPress;
            _eventHandlersKeyPressSet = true;
        }
        /// <summary>
        /// Enables MouseDown Event
        /// </summary>
        public void EnableEventHandlerMouseDown()
        {
            if (_eventHandlersMouseDownSet == false)
                _control.MouseDown += OnMouseDown;
            _eventHandlersMouseDownSet = true;
        }
        /// <summary>
        /// Enables MouseUp Event
        /// </summary>
        public void EnableEventHandlerMouseUp()
        {
            if (_eventHandlersMouseUpSet == false)
                _control.MouseUp += OnMouseUp;
            _eventHandlersMouseUpSet = true;
        }
        /// <summary>
        /// Enables MouseMove Event
        /// </summary>
        public void EnableEventHandlerMouseMove()
        {
            if (_eventHandlersMouseMoveSet == false)
                _control.MouseMove += OnMouseMove;
            _eventHandlersMouseMoveSet = true;
        }
        /// <summary>
        /// Enables MouseEnter Event
        /// </summary>
        public void EnableEventHandlerMouseEnter()
        {
            if (_eventHandlersMouseEnterSet == false)
                _control.MouseEnter += OnMouseEnter;
            _eventHandlersMouseEnterSet = true;
        }
        /// <summary>
        /// Enables MouseLeave Event
        /// </summary>
        public void EnableEventHandlerMouseLeave()
        {
            if (_eventHandlersMouseLeaveSet == false)
                _control.MouseLeave += OnMouseLeave;
            _eventHandlersMouseLeaveSet = true;
        }
        /// <summary>
        /// Enables BackColorChanged Event
        /// </summary>
        public void EnableEventHandlerBackColorChanged()
        {
            if (_eventHandlersBackColorChangedSet == false)
                _control.BackColorChanged += OnBackColorChanged;
            _eventHandlersBackColorChangedSet = true;
        }
        /// <summary>
        /// Enables BackgroundImageChanged Event
        /// </summary>
        public void EnableEventHandlerBackgroundImageChanged()
        {
            if (_eventHandlersBackgroundImageChangedSet == false)
                _control.BackgroundImageChanged += OnBackgroundImageChanged;
            _eventHandlersBackgroundImageChangedSet = true;
        }
        /// <summary>
        /// Enables FontChanged Event
        /// </summary>
        public void EnableEventHandlerFontChanged()
        {
            if (_eventHandlersFontChangedSet == false)
                _control.FontChanged += OnFontChanged;
            _eventHandlersFontChangedSet = true;
        }
        /// <summary>
        /// Enables ForeColorChanged Event
        /// </summary>
        public void EnableEventHandlerForeColorChanged()
        {
            if (_eventHandlersForeColorChangedSet == false)
                _control.ForeColorChanged += OnForeColorChanged;
            _eventHandlersForeColorChangedSet = true;
        }
        /// <summary>
        /// Enables TextChanged Event
        /// </summary>
        public void EnableEventHandlerTextChanged()
        {
            if (_eventHandlersTextChangedSet == false)
                _control.TextChanged += OnTextChanged;
            _eventHandlersTextChangedSet = true;
        }
        /// <summary>
        /// Enables DragDrop Event
        /// </summary>
        public void EnableEventHandlerDragDrop()
        {
            if (_eventHandlersDragDropSet == false)
                _control.DragDrop += OnDragDrop;
            _eventHandlersDragDropSet = true;
        }
        /// <summary>
        /// Enables DragEnter Event
        /// </summary>
        public void EnableEventHandlerDragEnter()
        {
            if (_eventHandlersDragEnterSet == false)
                _control.DragEnter += OnDragEnter;
            _eventHandlersDragEnterSet = true;

        }
        /// <summary>
        /// Enables DragOver Event
        /// </summary>
        public void EnableEventHandlerDragOver()
        {
            if (_eventHandlersDragOverSet == false)
                _control.DragOver += OnDragOver;
            _eventHandlersDragOverSet = true;
        }
        /// <summary>
        /// Enables DragLeave Event
        /// </summary>
        public void EnableEventHandlerDragLeave()
        {
            if (_eventHandlersDragLeaveSet == false)
                _control.DragLeave += OnDragLeave;
            _eventHandlersDragLeaveSet = true;
        }
        /// <summary>
        /// Enables Paint Event
        /// </summary>
        public void EnableEventHandlerPaint()
        {
            if (_eventHandlersPaintSet == false)
                _control.Paint += OnPaint;
            _eventHandlersPaintSet = true;
        }
        /// <summary>
        /// Enables Enter Event
        /// </summary>
        public void EnableEventHandlerEnter()
        {
            if (_eventHandlersEnterSet == false)
                _control.Enter += OnEnter;
            _eventHandlersEnterSet = true;
        }
        /// <summary>
        /// Enables GotFocus Event
        /// </summary>
        public void EnableEventHandlerGotFocus()
        {
            if (_eventHandlersGotFocusSet == false)
                _control.GotFocus += OnGotFocus;
            _eventHandlersGotFocusSet = true;
        }
        /// <summary>
        /// Enables Leave Event
        /// </summary>
        public void EnableEventHandlerLeave()
        {
            if (_eventHandlersLeaveSet == false)
                _control.Leave += OnLeave;
            _eventHandlersLeaveSet = true;
        }
        /// <summary>
        /// Enables LostFocus Event
        /// </summary>
        public void EnableEventHandlerLostFocus()
        {
            if (_eventHandlersLostFocusSet == false)
                _control.LostFocus += OnLostFocus;
            _eventHandlersLostFocusSet = true;
        }
        /// <summary>
        /// Enables MouseCaptureChanged Event
        /// </summary>
        public void EnableEventHandlerMouseCaptureChanged()
        {
            if (_eventHandlersMouseCaptureChangedSet == false)
                _control.MouseCaptureChanged += OnMouseCaptureChanged;
            _eventHandlersMouseCaptureChangedSet = true;
        }
        /// <summary>
        /// Enables MouseHover Event
        /// </summary>
        public void EnableEventHandlerMouseHover()
        {
            if (_eventHandlersMouseHoverSet == false)
                _control.MouseHover += OnMouseHover;
            _eventHandlersMouseHoverSet = true;
        }
        /// <summary>
        /// Enables MouseWheel Event
        /// </summary>
        public void EnableEventHandlerMouseWheel()
        {
            if (_eventHandlersMouseWheelSet == false)
                _control.MouseWheel += OnMouseWheel;
            _eventHandlersMouseWheelSet = true;
        }
        /// <summary>
        /// Enables Move Event
        /// </summary>
        public void EnableEventHandlerMove()
        {
            if (_eventHandlersMoveSet == false)
                _control.Move += OnMove;
            _eventHandlersMoveSet = true;
        }
        /// <summary>
        /// Enables Resize Event
        /// </summary>
        public void EnableEventHandlerResize()
        {
            if (_eventHandlersResizeSet == false)
                _control.Resize += OnResize;
            _eventHandlersResizeSet = true;
        }

        /// <summary>
        /// This method will remove the event handlers.
        /// </summary>
        public void ClearEventHandlers()
        {
            // Removing a delegate that was never attached has no effect on a .NET event, so this
            // list can run whether or not each Enable method was called.
            _control.Click -= OnClick;
            _eventHandlersClickSet = false;
            _control.MouseClick -= OnMouseClick;
            _eventHandlersMouseClickSet = false;
            _control.DoubleClick -= OnDoubleClick;
            _eventHandlersDoubleClickSet = false;
            _control.MouseDoubleClick -= OnMouseDoubleClick;
            _eventHandlersMouseDoubleClickSet = false;
            _control.KeyUp -= OnKeyUp;
            _eventHandlersKeyUpSet = false;
            _control.KeyDown -= OnKeyDown;
            _eventHandlersKeyDownSet = false;
            _control.KeyPress -= OnKeyPress;
            _eventHandlersKeyPressSet = false;
            _control.MouseDown -= OnMouseDown;
            _eventHandlersMouseDownSet = false;
            _control.MouseUp -= OnMouseUp;
            _eventHandlersMouseUpSet = false;
            _control.MouseMove -= OnMouseMove;
            _eventHandlersMouseMoveSet = false;
            _control.MouseEnter -= OnMouseEnter;
            _eventHandlersMouseEnterSet = false;
            _control.MouseLeave -= OnMouseLeave;
            _eventHandlersMouseLeaveSet = false;
            _control.BackColorChanged -= OnBackColorChanged;
            _eventHandlersBackColorChangedSet = false;
            _control.BackgroundImageChanged -= OnBackgroundImageChanged;
            _eventHandlersBackgroundImageChangedSet = false;
            _control.FontChanged -= OnFontChanged;
            _eventHandlersFontChangedSet = false;
            _control.ForeColorChanged -= OnForeColorChanged;
            _eventHandlersForeColorChangedSet = false;
            _control.TextChanged -= OnTextChanged;
            _eventHandlersTextChangedSet = false;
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
            _control.Enter -= OnEnter;
            _eventHandlersEnterSet = false;
            _control.GotFocus -= OnGotFocus;
            _eventHandlersGotFocusSet = false;
            _control.Leave -= OnLeave;
            _eventHandlersLeaveSet = false;
            _control.LostFocus -= OnLostFocus;
            _eventHandlersLostFocusSet = false;
            _control.MouseCaptureChanged -= OnMouseCaptureChanged;
            _eventHandlersMouseCaptureChangedSet = false;
            _control.MouseHover -= OnMouseHover;
            _eventHandlersMouseHoverSet = false;
            _control.MouseWheel -= OnMouseWheel;
            _eventHandlersMouseWheelSet = false;
            _control.Move -= OnMove;
            _eventHandlersMoveSet = false;
            _control.Resize -= OnResize;
            _eventHandlersResizeSet = false;

            // Setting the events to null drops every subscriber of the wrapper itself, so hosts
            // must subscribe again after this call.
            EventClick = null;
            EventMouseClick = null;
            EventDoubleClick = null;
            EventMouseDoubleClick = null;
            EventKeyUp = null;
            EventKeyDown = null;
            EventKeyPress = null;
            EventMouseDown = null;
            EventMouseUp = null;
            EventMouseMove = null;
            EventMouseEnter = null;
            EventMouseLeave = null;
            EventBackColorChanged = null;
            EventBackgroundImageChanged = null;
            EventFontChanged = null;
            EventForeColorChanged = null;
            EventTextChanged = null;
            EventDragDrop = null;
            EventDragEnter = null;
            EventDragOver = null;
            EventDragLeave = null;
            EventPaint = null;
            EventEnter = null;
            EventGotFocus = null;
            EventLeave = null;
            EventLostFocus = null;
            EventMouseCaptureChanged = null;
            EventMouseHover = null;
            EventMouseWheel = null;
            EventMove = null;
            EventResize = null;
        }

        #endregion

        #region events
        /// <summary>
        /// Click event for the underlying control.
        /// </summary>
        public event DNEventHandler EventClick;

        /// <summary>
        /// MouseClick event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseClick;

        /// <summary>
        /// DoubleClick event for the underlying control.
        /// </summary>
        public event DNEventHandler EventDoubleClick;

        /// <summary>
        /// MouseDoubleClick event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseDoubleClick;

        /// <summary>
        /// KeyUp event for the underlying control.
        /// </summary>
        public event DNEventHandler EventKeyUp;

        /// <summary>
        /// KeyDown event for the underlying control.
        /// </summary>
        public event DNEventHandler EventKeyDown;

        /// <summary>
        /// KeyPress event for the underlying control.
        /// </summary>
        public event DNEventHandler EventKeyPress;

        /// <summary>
        /// MouseDown event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseDown;

        /// <summary>
        /// MouseUp event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseUp;

        /// <summary>
        /// MouseMove event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseMove;

        /// <summary>
        /// MouseEnter event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseEnter;

        /// <summary>
        /// MouseLeave event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseLeave;

        /// <summary>
        /// BackColorChanged event for the underlying control.
        /// </summary>
        public event DNEventHandler EventBackColorChanged;

        /// <summary>
        /// BackgroundImageChanged event for the underlying control.
        /// </summary>
        public event DNEventHandler EventBackgroundImageChanged;

        /// <summary>
        /// FontChanged event for the underlying control.
        /// </summary>
        public event DNEventHandler EventFontChanged;

        /// <summary>
        /// ForeColorChanged event for the underlying control.
        /// </summary>
        public event DNEventHandler EventForeColorChanged;

        /// <summary>
        /// TextChanged event for the underlying control.
        /// </summary>
        public event DNEventHandler EventTextChanged;

        /// <summary>
        /// DragDrop event for the underlying control.
        /// </summary>
        public event DNEventHandler EventDragDrop;

        /// <summary>
        /// DragEnter event for the underlying control.
        /// </summary>
        public event DNEventHandler EventDragEnter;

        /// <summary>
        /// DragOver event for the underlying control.
        /// </summary>
        public event DNEventHandler EventDragOver;

        /// <summary>
        /// DragLeave event for the underlying control.
        /// </summary>
        public event DNEventHandler EventDragLeave;

        /// <summary>
        /// Paint event for the underlying control.
        /// </summary>
        public event DNEventHandler EventPaint;

        /// <summary>
        /// Enter event for the underlying control.
        /// </summary>
        public event DNEventHandler EventEnter;

        /// <summary>
        /// GotFocus event for the underlying control.
        /// </summary>
        public event DNEventHandler EventGotFocus;



        /// <summary>
        /// Leave event for the underlying control.
        /// </summary>
        public event DNEventHandler EventLeave;

        /// <summary>
        /// LostFocus event for the underlying control.
        /// </summary>
        public event DNEventHandler EventLostFocus;

        /// <summary>
        /// MouseCaptureChanged event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseCaptureChanged;

        /// <summary>
        /// MouseHover event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseHover;

        /// <summary>
        /// MouseWheel event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMouseWheel;

        /// <summary>
        /// Move event for the underlying control.
        /// </summary>
        public event DNEventHandler EventMove;

        /// <summary>
        /// Resize event for the underlying control.
        /// </summary>
        public event DNEventHandler EventResize;
        private void OnClick(object sender, EventArgs e)
        {
            // The sender passed on is the inner GroupBox, not this wrapper, because the handler is
            // attached to _control. A subscriber that compares sender with the wrapper will not
            // find a match. Each call wraps the original args in a new DNEventArgs, and the null
            // test skips that allocation when nobody listens. The same holds for every forwarding
            // handler below.
            if (EventClick != null)
                EventClick(sender, new DNEventArgs(e));
        }
        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (EventMouseClick != null)
                EventMouseClick(sender, new DNEventArgs(e));
        }
        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (EventDoubleClick != null)
                EventDoubleClick(sender, new DNEventArgs(e));
        }
        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (EventMouseDoubleClick != null)
                EventMouseDoubleClick(sender, new DNEventArgs(e));
        }
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (EventKeyUp != null)
                EventKeyUp(sender, new DNEventArgs(e));
        }
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (EventKeyDown != null)
                EventKeyDown(sender, new DNEventArgs(e));
        }
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (EventKeyPress != null)
                EventKeyPress(sender, new DNEventArgs(e));
        }
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (EventMouseDown != null)
                EventMouseDown(sender, new DNEventArgs(e));
        }
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (EventMouseUp != null)
                EventMouseUp(sender, new DNEventArgs(e));
        }
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (EventMouseMove != null)
                EventMouseMove(sender, new DNEventArgs(e));
        }
        private void OnMouseEnter(object sender, EventArgs e)
        {
            if (EventMouseEnter != null)
                EventMouseEnter(sender, new DNEventArgs(e));
        }
        private void OnMouseLeave(object sender, EventArgs e)
        {
            if (EventMouseLeave != null)
                EventMouseLeave(sender, new DNEventArgs(e));
        }
        private void OnBackColorChanged(object sender, EventArgs e)
        {
            if (EventBackColorChanged != null)
                EventBackColorChanged(sender, new DNEventArgs(e));
        }
        private void OnBackgroundImageChanged(object sender, EventArgs e)
        {
            if (EventBackgroundImageChanged != null)
                EventBackgroundImageChanged(sender, new DNEventArgs(e));
        }
        private void OnFontChanged(object sender, EventArgs e)
        {
            if (EventFontChanged != null)
                EventFontChanged(sender, new DNEventArgs(e));
        }
        private void OnForeColorChanged(object sender, EventArgs e)
        {
            if (EventForeColorChanged != null)
                EventForeColorChanged(sender, new DNEventArgs(e));
        }
        private void OnTextChanged(object sender, EventArgs e)
        {
            if (EventTextChanged != null)
                EventTextChanged(sender, new DNEventArgs(e));
        }
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (EventDragDrop != null)
                EventDragDrop(sender, new DNEventArgs(e));
        }
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            if (EventDragEnter != null)
                EventDragEnter(sender, new DNEventArgs(e));
        }
        private void OnDragOver(object sender, DragEventArgs e)
        {
            if (EventDragOver != null)
                EventDragOver(sender, new DNEventArgs(e));
        }
        private void OnDragLeave(object sender, EventArgs e)
        {
            if (EventDragLeave != null)
                EventDragLeave(sender, new DNEventArgs(e));
        }
        private void OnPaint(object sender, PaintEventArgs e)
        {
            if (EventPaint != null)
                EventPaint(sender, new DNEventArgs(e));
        }
        private void OnEnter(object sender, EventArgs e)
        {
            if (EventEnter != null)
                EventEnter(sender, new DNEventArgs(e));
        }
        private void OnGotFocus(object sender, EventArgs e)
        {
            if (EventGotFocus != null)
                EventGotFocus(sender, new DNEventArgs(e));
        }

        private void OnLeave(object sender, EventArgs e)
        {
            if (EventLeave != null)
                EventLeave(sender, new DNEventArgs(e));
        }
        private void OnLostFocus(object sender, EventArgs e)
        {
            if (EventLostFocus != null)
                EventLostFocus(sender, new DNEventArgs(e));
        }
        private void OnMouseCaptureChanged(object sender, EventArgs e)
        {
            if (EventMouseCaptureChanged != null)
                EventMouseCaptureChanged(sender, new DNEventArgs(e));
        }
        private void OnMouseHover(object sender, EventArgs e)
        {
            if (EventMouseHover != null)
                EventMouseHover(sender, new DNEventArgs(e));
        }
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (EventMouseWheel != null)
                EventMouseWheel(sender, new DNEventArgs(e));
        }
        private void OnMove(object sender, EventArgs e)
        {
            if (EventMove != null)
                EventMove(sender, new DNEventArgs(e));
        }
        private void OnResize(object sender, EventArgs e)
        {
            if (EventResize != null)
                EventResize(sender, new DNEventArgs(e));
        }

        #endregion
        #region Wrapped methods from GroupBox control.

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox ToString() method.
        /// </summary>
        /// <returns></returns>
        public string ControlToString()
            => _control.ToString();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox ResetCursor() method.
        /// </summary>
        public void ControlResetCursor()
            => _control.ResetCursor();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox ResetFont() method.
        /// </summary>
        public void ControlResetFont()
            => _control.ResetFont();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox ResetRightToLeft() method.
        /// </summary>
        public void ControlResetRightToLeft()
            => _control.ResetRightToLeft();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox Refresh() method.
        /// </summary>
        public void ControlRefresh()
            => _control.Refresh();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox ResetText() method.
        /// </summary>
        public void ControlResetText()
            => _control.ResetText();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox DoDragDrop() method.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="allowedEffects"></param>
        /// <returns></returns>
        public DNEnumDragDropEffects ControlDoDragDrop(
            object data, DNEnumDragDropEffects allowedEffects)
            => _control.DoDragDrop(data, allowedEffects.ToDragDropEffects()).ToDNEnumDragDropEffects();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox Focus() method.
        /// </summary>
        /// <returns></returns>
        public bool ControlFocus()
            => _control.Focus();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox ResetBackColor() method.
        /// </summary>
        public void ControlResetBackColor()
            => _control.ResetBackColor();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox ResetForeColor() method.
        /// </summary>
        public void ControlResetForeColor()
            => _control.ResetForeColor();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox Select() method.
        /// </summary>
        public void ControlSelect()
            => _control.Select();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox Update() method.
        /// </summary>
        public void ControlUpdate()
            => _control.Update();

        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.AllowDrop property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetAllowDrop()
        {
            return _control.AllowDrop;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.AllowDrop property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetAllowDrop(bool obj)
        {
            // The drag handlers hang on the inner box, not on this wrapper, so AllowDrop must be
            // true here for EventDragEnter, EventDragOver and EventDragDrop to be raised at all.
            _control.AllowDrop = obj;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.FlatStyle property.
        /// </summary>
        /// <returns></returns>
        public DNEnumFlatStyle ControlGetFlatStyle()
        {
            return _control.FlatStyle.ToDNEnumFlatStyle();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.FlatStyle property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetFlatStyle(DNEnumFlatStyle obj)
        {
            _control.FlatStyle = obj.ToFlatStyle();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.TabStop property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetTabStop()
        {
            return _control.TabStop;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.TabStop property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetTabStop(bool obj)
        {
            // InitializeComponent starts the inner box with TabStop set to false.
            _control.TabStop = obj;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Text property.
        /// </summary>
        /// <returns></returns>
        public string ControlGetText()
        {
            return _control.Text;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Text property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetText(string obj)
        {
            // This is the caption drawn in the group box border, not content inside it.
            _control.Text = obj;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.UseCompatibleTextRendering property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetUseCompatibleTextRendering()
        {
            return _control.UseCompatibleTextRendering;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.UseCompatibleTextRendering property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetUseCompatibleTextRendering(bool obj)
        {
            _control.UseCompatibleTextRendering = obj;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.AccessibleDescription property.
        /// </summary>
        /// <returns></returns>
        public string ControlGetAccessibleDescription()
        {
            return _control.AccessibleDescription;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.AccessibleDescription property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetAccessibleDescription(string obj)
        {
            _control.AccessibleDescription = obj;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.AccessibleName property.
        /// </summary>
        /// <returns></returns>
        public string ControlGetAccessibleName()
        {
            return _control.AccessibleName;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.AccessibleName property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetAccessibleName(string obj)
        {
            _control.AccessibleName = obj;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.AutoScrollOffset property.
        /// </summary>
        /// <returns></returns>
        public DNPoint ControlGetAutoScrollOffset()
        {
            return _control.AutoScrollOffset.ToDNPoint();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.AutoScrollOffset property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetAutoScrollOffset(DNPoint obj)
        {
            _control.AutoScrollOffset = obj.Point;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.BackColor property.
        /// </summary>
        /// <returns></returns>
        public DNColor ControlGetBackColor()
        {
            return _control.BackColor.ToDNColor();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.BackColor property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetBackColor(DNColor obj)
        {
            _control.BackColor = obj.Color;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.BackgroundImage property.
        /// </summary>
        /// <returns></returns>
        public DNImage ControlGetBackgroundImage()
        {
            return _control.BackgroundImage.ToDNImage();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.BackgroundImage property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetBackgroundImage(DNImage obj)
        {
            _control.BackgroundImage = obj.Image;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.BackgroundImageLayout property.
        /// </summary>
        /// <returns></returns>
        public DNEnumImageLayout ControlGetBackgroundImageLayout()
        {
            return _control.BackgroundImageLayout.ToDNEnumImageLayout();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.BackgroundImageLayout property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetBackgroundImageLayout(DNEnumImageLayout obj)
        {
            _control.BackgroundImageLayout = obj.ToImageLayout();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.CanFocus property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetCanFocus()
        {
            return _control.CanFocus;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.CanSelect property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetCanSelect()
        {
            return _control.CanSelect;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Capture property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetCapture()
        {
            return _control.Capture;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Capture property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetCapture(bool obj)
        {
            // Setting this to true routes mouse input to the inner box until capture is released.
            _control.Capture = obj;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.ContainsFocus property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetContainsFocus()
        {
            // True when the inner box or any of its children has focus.
            return _control.ContainsFocus;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Enabled property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetEnabled()
        {
            return _control.Enabled;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Enabled property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetEnabled(bool obj)
        {
            // Disabling the inner box also disables every control placed inside it.
            _control.Enabled = obj;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Focused property.
        /// </summary>
        /// <returns></returns>
        public bool ControlGetFocused()
        {
            return _control.Focused;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Font property.
        /// </summary>
        /// <returns></returns>
        public DNFont ControlGetFont()
        {
            return _control.Font.ToDNFont();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.Font property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetFont(DNFont obj)
        {
            // Children that do not set their own font pick up this one from the inner box.
            _control.Font = obj.Font;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.ForeColor property.
        /// </summary>
        /// <returns></returns>
        public DNColor ControlGetForeColor()
        {
            return _control.ForeColor.ToDNColor();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.ForeColor property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetForeColor(DNColor obj)
        {
            _control.ForeColor = obj.Color;
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.RightToLeft property.
        /// </summary>
        /// <returns></returns>
        public DNEnumRightToLeft ControlGetRightToLeft()
        {
            return _control.RightToLeft.ToDNEnumRightToLeft();
        }
        /// <summary>
        /// This method will wrap the System.Windows.Forms.GroupBox.RightToLeft property.
        /// </summary>
        /// <param name="obj"></param>
        public void ControlSetRightToLeft(DNEnumRightToLeft obj)
        {
            _control.RightToLeft = obj.ToRightToLeft();
        }
        #endregion

        #region Component designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are disposed here. _control sits in Controls, and
            // base.Dispose disposes child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose must run whether or not there were designer components.
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _control = new System.Windows.Forms.GroupBox();

            SuspendLayout();
            
            #region _control
            
            _control.Dock = DockStyle.Fill;
            _control.Location = new Point(0, 0);
            _control.Name = "_control";
            _control.Size = new Size(150, 150);
            _control.TabIndex = 0;
            _control.TabStop = false;

            #endregion

            #region this

            AutoScaleDimensions = new SizeF(6F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_control);
            Name = "DNGGroupBox";

            #endregion

            ResumeLayout(false);
        }

        #endregion

        #region utility methods

        /// <summary>
        /// This method will retrieve data format(s) of the supplied format parameter.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="format"></param>
        /// <param name="autoConvert"></param>
        /// <returns></returns>
        public bool GetDataPresent(
            DNEventArgs e, string format, bool autoConvert)
        {
            // Events other than drag events carry no data object. For them, every data helper
            // below returns false, an empty string or null.
            if (!e.IsDragEventArgs)
                return false;

            // An empty format name is rejected before the drag args are read.
            if (string.IsNullOrEmpty(format))
                return false;

            // GetDragEventArgs may give null. The null-conditional keeps that case from throwing
            // and falls through to false.
            DragEventArgs drgevent = e.GetDragEventArgs;
            if (drgevent?.Data != null)
            {
                // Only a concrete DataObject is read here. A drop whose Data is some other
                // IDataObject implementation reports false even when the format is there.
                // GetDataFormats, by contrast, works on any IDataObject.
                if (drgevent.Data is DataObject data)
                {
                    return data.GetDataPresent(format, autoConvert);
                }
            }
            return false;
        }
        /// <summary>
        /// This will return format(s) as a string with each item on its own line.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public string GetDataFormats(DNEventArgs e)
        {
            // Returns "" rather than null for non-drag events, unlike the string getters further
            // down, which return null.
            if (!e.IsDragEventArgs)
                return "";

            DragEventArgs drgevent = e.GetDragEventArgs;
            if (drgevent?.Data == null)
                return "";

            // Formats are joined with CRLF, with no trailing line break. For example, the formats
            // "Text" and "UnicodeText" give "Text\r\nUnicodeText". A data object that reports no
            // formats yields an empty string.
            string displaystr = string.Join("\r\n", drgevent.Data.GetFormats());
            return displaystr;
        }
        /// <summary>
        /// This will return format(s), including convertible ones, as a string with each item on its own line.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public string GetDataFormatsAuto(DNEventArgs e)
        {
            if (!e.IsDragEventArgs)
                return "";

            DragEventArgs drgevent = e.GetDragEventArgs;
            if (drgevent?.Data == null)
                return "";

            // Passing true also lists formats the data object can convert to, so this list can be
            // longer than the one from GetDataFormats for the same drop.
            string displaystr = string.Join("\r\n", drgevent.Data.GetFormats(true));
            return displaystr;
        }
        /// <summary>
        /// This method will auto flag data to be set if it is present.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="format"></param>
        /// <param name="effects"></param>
        /// <returns></returns>
        public bool SetDragDropEffects(DNEventArgs e, string format, DNEnumDragDropEffects effects)
        {
            // Non-drag events and drops without data leave Effect untouched.
            if (!e.IsDragEventArgs)
                return false;

            DragEventArgs drgevent = e.GetDragEventArgs;
            if (drgevent?.Data == null)
                return false;

            // The effect is applied when no format is given, or when the data object itself
            // reports the format present. This check goes through IDataObject, so unlike
            // GetDataPresent it is not limited to DataObject instances. If a format is named but
            // absent, Effect is left as it was.
            if (string.IsNullOrEmpty(format) ||
                (!string.IsNullOrEmpty(format) && drgevent.Data.GetDataPresent(format)))
            {
                // set effects
                drgevent.Effect = effects.ToDragDropEffects();
                return true;
            }
            return false;
        }
        /// <summary>
        /// This method will return true if an image is available.
        /// </summary>
        /// <returns></returns>
        public bool ContainsImage(
            DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, DataFormats.Bitmap, autoConvert);
        }
        /// <summary>
        /// This method will return true if a file drop list is available.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="autoConvert"></param>
        /// <returns></returns>
        public bool ContainsFileDropList(
            DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, DataFormats.FileDrop, autoConvert);
        }
        /// <summary>
        /// This method will return true if OEM text is available.
        /// </summary>
        /// <returns></returns>
        public bool ContainsOemText(
            DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, DataFormats.OemText, autoConvert);
        }
        /// <summary>
        /// This method will return true if text is available.
        /// </summary>
        /// <returns></returns>
        public bool ContainsText(
            DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, DataFormats.Text, autoConvert);
        }
        /// <summary>
        /// This method will return true if Unicode text is available.
        /// </summary>
        /// <returns></returns>
        public bool ContainsUnicodeText(
            DNEventArgs e, bool autoConvert)
        {
            return GetDataPresent(e, DataFormats.UnicodeText, autoConvert);
        }
        /// <summary>
        /// This method will return true if a UniformResourceLocator or UniformResourceLocatorW is available.
        /// </summary>
        /// <returns></returns>
        public bool ContainsUniformResourceLocator(
            DNEventArgs e, bool autoConvert)
        {
            // The wide form is checked first. Either format being present is enough.
            return GetDataPresent(e, "UniformResourceLocatorW", autoConvert) ||
                   GetDataPresent(e, "UniformResourceLocator", autoConvert);
        }
        /// <summary>
        /// Contains file group data for folders and files.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="autoConvert"></param>
        /// <returns></returns>
        public bool ContainsFileGroupData(
            DNEventArgs e, bool autoConvert)
        {
            // The wide descriptor is checked first. Either one being present makes
            // LoadFileGroupData attempt a load.
            return GetDataPresent(e, "FileGroupDescriptorW", autoConvert) ||
                   GetDataPresent(e, "FileGroupDescriptor", autoConvert);
        }
        /// <summary>
        /// This method will return data as a string.
        /// </summary>
        /// <returns></returns>
        public string GetDataUsingString(
            DNEventArgs e, bool autoConvert, string format)
        {
            if (!e.IsDragEventArgs)
                return null;

            if (string.IsNullOrEmpty(format))
                return null;

            DragEventArgs drgevent = e.GetDragEventArgs;
            if (drgevent?.Data != null)
            {
                if (drgevent.Data is DataObject data)
                {
                    // GetData can hand back null or a non-string object. The pattern test below
                    // covers both.
                    object dobj = data.GetData(format, autoConvert);
                    // A format that exists but holds something other than a string, such as a
                    // stream, gives null just like a missing format.
                    if (dobj is string str)
                    {
                        return str;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// This method will get data as a byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] GetDataUsingMemoryStreamBinary(
            DNEventArgs e, bool autoConvert, string format)
        {
            if (!e.IsDragEventArgs)
                return null;

            if (string.IsNullOrEmpty(format))
                return null;

            DragEventArgs drgevent = e.GetDragEventArgs;
            // A missing payload, or one that is not a DataObject, returns null.
            if (!(drgevent?.Data is DataObject data))
                return null;

            // Presence is checked with the same autoConvert flag that is used for the read.
            if (data.GetDataPresent(format, autoConvert))
            {
                object dataobj = data.GetData(format, autoConvert);
                // Only MemoryStream payloads are returned. ToArray copies the whole buffer from
                // the start, regardless of the stream's current position, and leaves that position
                // unchanged.
                if (dataobj is MemoryStream memStream)
                {
                    byte[] b = memStream.ToArray();
                    return b;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the format as raw bytes and turns them into a string with the shared conversion
        /// helper. Null is returned when there are no bytes or the conversion gives an empty
        /// string, so callers see null rather than "" when nothing is found.
        /// </summary>
        public string GetDataUsingMemoryStreamBinaryString(
            DNEventArgs e, bool autoConvert, string format, bool encoderShouldEmitBom)
        {
            byte[] data = GetDataUsingMemoryStreamBinary(e, autoConvert, format);
            // An empty array is treated the same as no data.
            if (data != null && data.Length > 0)
            {
                string a = System.Extensions.ConvertEncodingsAsStringUtf8(data, encoderShouldEmitBom);
                if (!string.IsNullOrEmpty(a))
                    return a;
            }
            return null;
        }

        /// <summary>
        /// Will return file drop list as a string with each item separated via a carriage return and line feed.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public string GetFileDropList(DNEventArgs e)
        {
            if (!e.IsDragEventArgs)
                return "";

            DragEventArgs drgevent = e.GetDragEventArgs;
            // A file list that is present but empty falls through to the empty string, the same
            // result as no list at all.
            if (drgevent?.Data is DataObject data &&
                data.ContainsFileDropList() &&
                data.GetFileDropList().Count > 0)
            {
                List<string> lst = new List<string>();
                foreach (string itm in data.GetFileDropList())
                {
                    lst.Add(itm);
                }
                // For example, dropping "a.txt" and "b.txt" gives "a.txt\r\nb.txt", with no
                // trailing line break.
                string displaystr = string.Join("\r\n", lst);
                return displaystr;
            }
            return "";
        }
        /// <summary>
        /// This method will retrieve text data.
        /// </summary>
        /// <returns></returns>
        public string GetDataText(
            DNEventArgs e, bool autoConvert)
        {
            return GetDataUsingString(e, autoConvert, DataFormats.Text);
        }
        /// <summary>
        /// This method will retrieve Unicode text data.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="autoConvert"></param>
        /// <returns></returns>
        public string GetDataUnicodeText(
            DNEventArgs e, bool autoConvert)
        {
            return GetDataUsingString(e, autoConvert, DataFormats.UnicodeText);
        }
        /// <summary>
        /// This method will retrieve OEM text data.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="autoConvert"></param>
        /// <returns></returns>
        public string GetDataOemText(
            DNEventArgs e, bool autoConvert)
        {
            return GetDataUsingString(e, autoConvert, DataFormats.OemText);
        }
        /// <summary>
        /// This method will retrieve an image.
        /// </summary>
        /// <returns></returns>
        public DNImage GetDataImage(
            DNEventArgs e, bool autoConvert)
        {
            if (!e.IsDragEventArgs)
                return null;

            DragEventArgs drgevent = e.GetDragEventArgs;
            if (!(drgevent?.Data is DataObject data))
                return null;

            // Returns null before the cast when the data object reports no image.
            if (!data.ContainsImage())
                return null;

            Image newimg = (Image)data.GetData(DataFormats.Bitmap, autoConvert);
            return newimg.ToDNImage();
        }
        /// <summary>
        /// This method will retrieve an image as a BMP byte array.
        /// </summary>
        /// <returns></returns>
        public byte[] GetDataImageBmpBinary(
            DNEventArgs e, bool autoConvert)
        {
            DNImage img =
                GetDataImage(e, autoConvert);
            // A null from GetDataImage passes through as null.
            return img?.GetImageBmpBinary();
        }
        /// <summary>
        /// This method will get a UniformResourceLocatorW or UniformResourceLocator.
        /// </summary>
        /// <returns></returns>
        public string GetDataUniformResourceLocator(
            DNEventArgs e, bool autoConvert, bool encoderShouldEmitBom)
        {
            // The wide URL format is tried first. The ANSI one is read only when the wide one
            // gives null or an empty string.
            string url =
                GetDataUsingMemoryStreamBinaryString(
                    e, autoConvert,
                    "UniformResourceLocatorW",
                    encoderShouldEmitBom);
            if (!string.IsNullOrEmpty(url))
                return url;

            url = GetDataUsingMemoryStreamBinaryString(
                e, autoConvert,
                "UniformResourceLocator",
                encoderShouldEmitBom);
            if (!string.IsNullOrEmpty(url))
                return url;

            // Null, not "", signals that neither URL format produced text.
            return null;
        }
        /// <summary>
        /// This method will load file group data which contains one or more files or folders if available.
        /// </summary>
        /// <returns></returns>
        public bool LoadFileGroupData(DNEventArgs e)
        {
            // Presence is tested with autoConvert set to true no matter what the caller uses
            // elsewhere, so a descriptor reachable only through conversion still counts.
            if (!ContainsFileGroupData(e, true))
                return false;

            if (e?.GetDragEventArgs?.Data == null)
                return false;

            Common.FileGroupDataObject fgdo =
                new Common.FileGroupDataObject(e.GetDragEventArgs.Data);

            // The wide-character descriptor is read first. The ANSI descriptor is only read when
            // the wide one yields no names.
            string[] fileNames = (string[])fgdo.GetData("FileGroupDescriptorW");
            if (fileNames.Length == 0)
                fileNames = (string[])fgdo.GetData("FileGroupDescriptor");

            // All contents come from the single "FileContents" format. The stream at index i
            // belongs to the name at index i.
            MemoryStream[] fileStreams = (MemoryStream[])fgdo.GetData("FileContents");

            // When either list is empty the method returns false before the stored list is
            // touched, so items from an earlier successful load stay readable.
            if (fileNames.Length == 0 || fileStreams.Length == 0)
            {
                return false;
            }

            // Names and streams are paired only by position, so a count mismatch would attach
            // contents to the wrong file name. This case throws ArgumentException instead of
            // returning false, so callers must be ready to catch it.
            if (fileNames.Length != fileStreams.Length)
            {
                throw new ArgumentException(
                    $"fileNames.Length != fileStreams.Length\r\n" +
                    $"fileNames.Length = {fileNames.Length} || fileStreams.Length = {fileStreams.Length}");
            }

            // A successful load replaces the stored list outright. Streams held by the previous
            // items are not closed here, so call CleanupFileGroupData before loading a later drop
            // on the same control.
            _fileGroupDataObjects = new List<FileGroupDataItem>();

            for (int i = 0; i < fileNames.Length; i++)
            {
                // The streams are stored as they were read. CleanupFileGroupData is where they get
                // closed.
                _fileGroupDataObjects.Add(new FileGroupDataItem()
                { FileName = fileNames[i], FileStream = fileStreams[i] });
            }
            return true;
        }
        /// <summary>
        /// Returns group file(s) count if any.
        /// </summary>
        public int GetFileGroupDataCount
        {
            // Reflects the last successful LoadFileGroupData. It is zero before any load and after
            // CleanupFileGroupData.
            get
            {
                return _fileGroupDataObjects.Count;
            }
        }
        /// <summary>
        /// Returns group file names data if any.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetFileGroupDataFileName(int index)
        {
            // An index at or beyond Count gives "" instead of an exception, so a result of "" also
            // means there is no such item.
            if (_fileGroupDataObjects.Count > 0 && _fileGroupDataObjects.Count > index)
            {
                return _fileGroupDataObjects[index].FileName;
            }
            return "";
        }
        /// <summary>
        /// This method will return the binary form of a file.
        /// Use after calling GetFileGroupDataFileName() which one can match a filename
        /// and then call this method with the appropriate index.
        /// </summary>
        public byte[] GetFileGroupDataBinary(int index)
        {
            // Uses the same bounds rule as GetFileGroupDataFileName. An index at or beyond Count
            // gives null.
            if (_fileGroupDataObjects.Count > 0 && _fileGroupDataObjects.Count > index)
            {
                return _fileGroupDataObjects[index].GetData();
            }
            return null;
        }
        /// <summary>
        /// This method will remove all file group data objects.
        /// </summary>
        public void CleanupFileGroupData()
        {
            // The list is not modified inside the loop, so reading the count on each pass stays
            // stable.
            for (int i = 0; i < GetFileGroupDataCount; i++)
            {
                _fileGroupDataObjects[i].CloseFileStream();
            }
            // A new empty list replaces the old one. The count drops to zero, and index lookups
            // return "" or null until the next successful load.
            _fileGroupDataObjects = new List<FileGroupDataItem>();
        }
        #endregion
    }
}
