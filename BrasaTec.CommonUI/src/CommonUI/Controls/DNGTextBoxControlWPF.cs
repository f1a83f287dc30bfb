/*
 * Hosts a WPF TextBox inside a Windows Forms UserControl through an ElementHost, so Windows Forms
 * code can place, drive and listen to a WPF text box. The constructor builds the host in
 * InitializeComponent and then makes the private TextBox its child. Events are opt-in:
 * SetEventHandlers or the single Enable methods attach private forwarders to the TextBox, each
 * guarded by a flag, and each forwarder re-raises its WPF event through a public DNEventHandlerWPF
 * event with the arguments wrapped in DNEventArgsWPF. ClearEventHandlers detaches every forwarder,
 * resets the flags and drops all outside subscribers, and the finalizer calls it. The remaining
 * members pass calls and properties straight to the TextBox, converting WPF enums, brushes, fonts
 * and styles to and from the DN wrapper types through extension methods.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Markup;

namespace BrasaTec.CommonUI.Controls
{
    /// <summary>
    /// Windows Forms control whose visible content is a single WPF TextBox filling the whole
    /// control; callers reach the TextBox only through the Control, Enable, Event and SpellCheck
    /// members, never directly.
    /// </summary>
    public class DNGTextBoxControlWPF : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// One flag per forwarded event, 24 in all, each true while the matching On forwarder is
        /// attached to _control. The Enable methods check it so that repeated calls attach the
        /// forwarder only once; a second attachment would make every WPF event raise the public
        /// event twice. ClearEventHandlers sets all of them back to false.
        /// </summary>
        private bool _eventHandlersTextChangedSet = false;
        private bool _eventHandlersSelectionChangedSet = false;
        private bool _eventHandlersMouseDoubleClickSet = false;
        private bool _eventHandlersMouseDownSet = false;
        private bool _eventHandlersMouseUpSet = false;
        private bool _eventHandlersMouseLeftButtonDownSet = false;
        private bool _eventHandlersMouseLeftButtonUpSet = false;
        private bool _eventHandlersMouseRightButtonDownSet = false;
        private bool _eventHandlersMouseRightButtonUpSet = false;
        private bool _eventHandlersMouseMoveSet = false;
        private bool _eventHandlersMouseWheelSet = false;
        private bool _eventHandlersMouseEnterSet = false;
        private bool _eventHandlersMouseLeaveSet = false;
        private bool _eventHandlersKeyDownSet = false;
        private bool _eventHandlersKeyUpSet = false;
        private bool _eventHandlersGotKeyboardFocusSet = false;
        private bool _eventHandlersLostKeyboardFocusSet = false;
        private bool _eventHandlersTextInputSet = false;
        private bool _eventHandlersDragEnterSet = false;
        private bool _eventHandlersDragOverSet = false;
        private bool _eventHandlersDragLeaveSet = false;
        private bool _eventHandlersDropSet = false;
        private bool _eventHandlersGotFocusSet = false;
        private bool _eventHandlersLostFocusSet = false;

        /// <summary>
        /// Created and docked to fill this control in InitializeComponent; its Child is set to
        /// _control in the constructor.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost1;

        /// <summary>
        /// Created by the field initializer, so it already exists before the constructor body runs
        /// and before any Enable method or property wrapper can touch it. It is readonly, so the
        /// forwarders attached to it stay tied to this one instance for the life of the control.
        /// </summary>
        private readonly System.Windows.Controls.TextBox _control = new System.Windows.Controls.TextBox();

        /// <summary>
        /// Designer container; nothing in the shown code assigns it, and Dispose only disposes it
        /// when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order matters: InitializeComponent creates elementHost1, so assigning Child before
        /// it would throw a NullReferenceException, and InitializeComponent itself sets Child to
        /// null, so the TextBox only appears because it is assigned afterwards.
        /// </summary>
        public DNGTextBoxControlWPF()
        {
            InitializeComponent(); 
            
            elementHost1.Child = _control;
        }

        /// <summary>
        /// Runs on the finalizer thread when the object is collected and detaches forwarders and
        /// subscribers there. The empty catch keeps any exception from leaving the finalizer, where
        /// an unhandled exception would end the process.
        /// </summary>
        ~DNGTextBoxControlWPF()
        {
            try
            {
                ClearEventHandlers();
            }
            catch { }
        }

        /// <summary>
        /// Attaches all 24 forwarders in one call. Until this or a single Enable method runs, the
        /// public events never fire even if callers have subscribed to them. Calling it again is
        /// harmless because each Enable method skips forwarders whose flag is already set, and
        /// after ClearEventHandlers it attaches everything anew.
        /// </summary>
        public void SetEventHandlers()
        {
            EnableEventHandlerTextChanged();

            EnableEventHandlerSelectionChanged();

            EnableEventHandlerMouseDoubleClick();
            EnableEventHandlerMouseDown();
            EnableEventHandlerMouseUp();
            EnableEventHandlerMouseLeftButtonDown();
            EnableEventHandlerMouseLeftButtonUp();
            EnableEventHandlerMouseRightButtonDown();
            EnableEventHandlerMouseRightButtonUp();
            EnableEventHandlerMouseMove();
            EnableEventHandlerMouseWheel();
            EnableEventHandlerMouseEnter();
            EnableEventHandlerMouseLeave();

            EnableEventHandlerKeyDown();
            EnableEventHandlerKeyUp();
            EnableEventHandlerGotKeyboardFocus();
            EnableEventHandlerLostKeyboardFocus();
            EnableEventHandlerTextInput();

            EnableEventHandlerDragEnter();
            EnableEventHandlerDragOver();
            EnableEventHandlerDragLeave();
            EnableEventHandlerDrop();

            EnableEventHandlerGotFocus();
            EnableEventHandlerLostFocus();
        }

        /// <summary>
        /// Every Enable method follows this pattern: attach the forwarder only when its flag is
        /// false, then set the flag. Setting the flag unconditionally has no effect when it was
        /// already true. Enabling just the events a caller needs avoids creating a DNEventArgsWPF
        /// for every mouse move or key press that nobody listens to.
        /// </summary>
        public void EnableEventHandlerTextChanged()
        {
            if (!_eventHandlersTextChangedSet) _control.TextChanged += OnTextChanged;
            _eventHandlersTextChangedSet = true;
        }

        public void EnableEventHandlerSelectionChanged()
        {
            if (!_eventHandlersSelectionChangedSet) _control.SelectionChanged += OnSelectionChanged;
            _eventHandlersSelectionChangedSet = true;
        }

        public void EnableEventHandlerMouseDoubleClick()
        {
            if (!_eventHandlersMouseDoubleClickSet) _control.MouseDoubleClick += OnMouseDoubleClick;
            _eventHandlersMouseDoubleClickSet = true;
        }

        public void EnableEventHandlerMouseDown()
        {
            if (!_eventHandlersMouseDownSet) _control.MouseDown += OnMouseDown;
            _eventHandlersMouseDownSet = true;
        }

        public void EnableEventHandlerMouseUp()
        {
            if (!_eventHandlersMouseUpSet) _control.MouseUp += OnMouseUp;
            _eventHandlersMouseUpSet = true;
        }

        /// <summary>
        /// Left and right button events have their own forwarders and flags, separate from
        /// MouseDown and MouseUp, so each can be enabled on its own.
        /// </summary>
        public void EnableEventHandlerMouseLeftButtonDown()
        {
            if (!_eventHandlersMouseLeftButtonDownSet) _control.MouseLeftButtonDown += OnMouseLeftButtonDown;
            _eventHandlersMouseLeftButtonDownSet = true;
        }

        public void EnableEventHandlerMouseLeftButtonUp()
        {
            if (!_eventHandlersMouseLeftButtonUpSet) _control.MouseLeftButtonUp += OnMouseLeftButtonUp;
            _eventHandlersMouseLeftButtonUpSet = true;
        }

        public void EnableEventHandlerMouseRightButtonDown()
        {
            if (!_eventHandlersMouseRightButtonDownSet) _control.MouseRightButtonDown += OnMouseRightButtonDown;
            _eventHandlersMouseRightButtonDownSet = true;
        }

        public void EnableEventHandlerMouseRightButtonUp()
        {
            if (!_eventHandlersMouseRightButtonUpSet) _control.MouseRightButtonUp += OnMouseRightButtonUp;
            _eventHandlersMouseRightButtonUpSet = true;
        }

        /// <summary>
        /// MouseMove fires at a high rate while the pointer crosses the TextBox, and each firing
        /// allocates a new DNEventArgsWPF when this forwarder is attached.
        /// </summary>
        public void EnableEventHandlerMouseMove()
        {
            if (!_eventHandlersMouseMoveSet) _control.MouseMove += OnMouseMove;
            _eventHandlersMouseMoveSet = true;
        }

        public void EnableEventHandlerMouseWheel()
        {
            if (!_eventHandlersMouseWheelSet) _control.MouseWheel += OnMouseWheel;
            _eventHandlersMouseWheelSet = true;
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

        public void EnableEventHandlerKeyDown()
        {
            if (!_eventHandlersKeyDownSet) _control.KeyDown += OnKeyDown;
            _eventHandlersKeyDownSet = true;
        }

        public void EnableEventHandlerKeyUp()
        {
            if (!_eventHandlersKeyUpSet) _control.KeyUp += OnKeyUp;
            _eventHandlersKeyUpSet = true;
        }

        public void EnableEventHandlerGotKeyboardFocus()
        {
            if (!_eventHandlersGotKeyboardFocusSet) _control.GotKeyboardFocus += OnGotKeyboardFocus;
            _eventHandlersGotKeyboardFocusSet = true;
        }

        public void EnableEventHandlerLostKeyboardFocus()
        {
            if (!_eventHandlersLostKeyboardFocusSet) _control.LostKeyboardFocus += OnLostKeyboardFocus;
            _eventHandlersLostKeyboardFocusSet = true;
        }

        /// <summary>
        /// TextInput carries composed text rather than key codes, so it is the forwarder to enable
        /// when the typed characters matter instead of the physical keys.
        /// </summary>
        public void EnableEventHandlerTextInput()
        {
            if (!_eventHandlersTextInputSet) _control.TextInput += OnTextInput;
            _eventHandlersTextInputSet = true;
        }

        /// <summary>
        /// The drag and drop forwarders only see drops the TextBox accepts; ControlSetAllowDrop
        /// passes that setting through to it.
        /// </summary>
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

        public void EnableEventHandlerDrop()
        {
            if (!_eventHandlersDropSet) _control.Drop += OnDrop;
            _eventHandlersDropSet = true;
        }

        /// <summary>
        /// GotFocus and LostFocus are routed WPF focus events; keyboard focus has its own pair,
        /// GotKeyboardFocus and LostKeyboardFocus, enabled separately.
        /// </summary>
        public void EnableEventHandlerGotFocus()
        {
            if (!_eventHandlersGotFocusSet) _control.GotFocus += OnGotFocus;
            _eventHandlersGotFocusSet = true;
        }

        public void EnableEventHandlerLostFocus()
        {
            if (!_eventHandlersLostFocusSet) _control.LostFocus += OnLostFocus;
            _eventHandlersLostFocusSet = true;
        }


        /// <summary>
        /// Undoes everything the Enable methods did and also removes outside subscribers. Removing
        /// a handler that was never attached is a no-op, so this can run whatever subset of events
        /// was enabled and can run more than once. Resetting each flag lets a later Enable call
        /// attach the forwarder again.
        /// </summary>
        public void ClearEventHandlers()
        {
            _control.TextChanged -= OnTextChanged;
            _eventHandlersTextChangedSet = false;

            _control.SelectionChanged -= OnSelectionChanged;
            _eventHandlersSelectionChangedSet = false;

            _control.MouseDoubleClick -= OnMouseDoubleClick;
            _eventHandlersMouseDoubleClickSet = false;
            _control.MouseDown -= OnMouseDown;
            _eventHandlersMouseDownSet = false;
            _control.MouseUp -= OnMouseUp;
            _eventHandlersMouseUpSet = false;
            _control.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            _eventHandlersMouseLeftButtonDownSet = false;
            _control.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            _eventHandlersMouseLeftButtonUpSet = false;
            _control.MouseRightButtonDown -= OnMouseRightButtonDown;
            _eventHandlersMouseRightButtonDownSet = false;
            _control.MouseRightButtonUp -= OnMouseRightButtonUp;
            _eventHandlersMouseRightButtonUpSet = false;
            _control.MouseMove -= OnMouseMove;
            _eventHandlersMouseMoveSet = false;
            _control.MouseWheel -= OnMouseWheel;
            _eventHandlersMouseWheelSet = false;
            _control.MouseEnter -= OnMouseEnter;
            _eventHandlersMouseEnterSet = false;
            _control.MouseLeave -= OnMouseLeave;
            _eventHandlersMouseLeaveSet = false;

            _control.KeyDown -= OnKeyDown;
            _eventHandlersKeyDownSet = false;
            _control.KeyUp -= OnKeyUp;
            _eventHandlersKeyUpSet = false;
            _control.GotKeyboardFocus -= OnGotKeyboardFocus;
            _eventHandlersGotKeyboardFocusSet = false;
            _control.LostKeyboardFocus -= OnLostKeyboardFocus;
            _eventHandlersLostKeyboardFocusSet = false;
            _control.TextInput -= OnTextInput;
            _eventHandlersTextInputSet = false;

            _control.DragEnter -= OnDragEnter;
            _eventHandlersDragEnterSet = false;
            _control.DragOver -= OnDragOver;
            _eventHandlersDragOverSet = false;
            _control.DragLeave -= OnDragLeave;
            _eventHandlersDragLeaveSet = false;
            _control.Drop -= OnDrop;
            _eventHandlersDropSet = false;

            _control.GotFocus -= OnGotFocus;
            _eventHandlersGotFocusSet = false;
            _control.LostFocus -= OnLostFocus;
            _eventHandlersLostFocusSet = false;

            // Setting a field-like event to null inside the class clears its whole delegate list,
            // so every outside subscriber is dropped. After ClearEventHandlers, callers must both
            // re-enable the forwarders and subscribe again before events reach them.
            EventTextChanged = null;

            EventSelectionChanged = null;

            EventMouseDoubleClick = null;
            EventMouseDown = null;
            EventMouseUp = null;
            EventMouseLeftButtonDown = null;
            EventMouseLeftButtonUp = null;
            EventMouseRightButtonDown = null;
            EventMouseRightButtonUp = null;
            EventMouseMove = null;
            EventMouseWheel = null;
            EventMouseEnter = null;
            EventMouseLeave = null;

            EventKeyDown = null;
            EventKeyUp = null;
            EventGotKeyboardFocus = null;
            EventLostKeyboardFocus = null;
            EventTextInput = null;

            EventDragEnter = null;
            EventDragOver = null;
            EventDragLeave = null;
            EventDrop = null;

            EventGotFocus = null;
            EventLostFocus = null;
        }

        /// <summary>
        /// Raised only by the matching On forwarder, and only while that forwarder is enabled. The
        /// sender passed on is the object WPF supplied, which for handlers attached to _control is
        /// the TextBox, not this UserControl.
        /// </summary>
        public event DNEventHandlerWPF EventTextChanged;
        public event DNEventHandlerWPF EventSelectionChanged;

        public event DNEventHandlerWPF EventMouseDoubleClick;
        public event DNEventHandlerWPF EventMouseDown;
        public event DNEventHandlerWPF EventMouseUp;
        public event DNEventHandlerWPF EventMouseLeftButtonDown;
        public event DNEventHandlerWPF EventMouseLeftButtonUp;
        public event DNEventHandlerWPF EventMouseRightButtonDown;
        public event DNEventHandlerWPF EventMouseRightButtonUp;
        public event DNEventHandlerWPF EventMouseMove;
        public event DNEventHandlerWPF EventMouseWheel;
        public event DNEventHandlerWPF EventMouseEnter;
        public event DNEventHandlerWPF EventMouseLeave;

        public event DNEventHandlerWPF EventKeyDown;
        public event DNEventHandlerWPF EventKeyUp;
        public event DNEventHandlerWPF EventGotKeyboardFocus;
        public event DNEventHandlerWPF EventLostKeyboardFocus;
        public event DNEventHandlerWPF EventTextInput;

        public event DNEventHandlerWPF EventDragEnter;
        public event DNEventHandlerWPF EventDragOver;
        public event DNEventHandlerWPF EventDragLeave;
        public event DNEventHandlerWPF EventDrop;

        public event DNEventHandlerWPF EventGotFocus;
        public event DNEventHandlerWPF EventLostFocus;


        #region Event Handlers

        /// <summary>
        /// Each forwarder uses the null-conditional invoke, so with no subscribers nothing is
        /// allocated or raised; otherwise it wraps the WPF arguments in a new DNEventArgsWPF and
        /// passes the sender through unchanged.
        /// </summary>
        private void OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e) { EventTextChanged?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnSelectionChanged(object sender, System.Windows.RoutedEventArgs e) { EventSelectionChanged?.Invoke(sender, new DNEventArgsWPF(e)); }

        /// <summary>
        /// The mouse forwarders pass on the WPF MouseButtonEventArgs, MouseEventArgs or
        /// MouseWheelEventArgs, so positions and buttons come from WPF input and are relative to
        /// WPF elements, not to Windows Forms coordinates.
        /// </summary>
        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) { EventMouseDoubleClick?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) { EventMouseDown?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e) { EventMouseUp?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) { EventMouseLeftButtonDown?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) { EventMouseLeftButtonUp?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) { EventMouseRightButtonDown?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) { EventMouseRightButtonUp?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e) { EventMouseMove?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e) { EventMouseWheel?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e) { EventMouseEnter?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e) { EventMouseLeave?.Invoke(sender, new DNEventArgsWPF(e)); }

        /// <summary>
        /// Key arguments are WPF KeyEventArgs, which carry System.Windows.Input.Key values rather
        /// than Windows Forms Keys.
        /// </summary>
        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e) { EventKeyDown?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e) { EventKeyUp?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) { EventGotKeyboardFocus?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) { EventLostKeyboardFocus?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e) { EventTextInput?.Invoke(sender, new DNEventArgsWPF(e)); }

        /// <summary>
        /// Drag arguments are WPF DragEventArgs, so the data object and effects are the WPF ones.
        /// </summary>
        private void OnDragEnter(object sender, System.Windows.DragEventArgs e) { EventDragEnter?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnDragOver(object sender, System.Windows.DragEventArgs e) { EventDragOver?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnDragLeave(object sender, System.Windows.DragEventArgs e) { EventDragLeave?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnDrop(object sender, System.Windows.DragEventArgs e) { EventDrop?.Invoke(sender, new DNEventArgsWPF(e)); }


        /// <summary>
        /// Both focus forwarders receive plain RoutedEventArgs, which carry no details about the
        /// element gaining or losing focus.
        /// </summary>
        private void OnGotFocus(object sender, System.Windows.RoutedEventArgs e) { EventGotFocus?.Invoke(sender, new DNEventArgsWPF(e)); }
        private void OnLostFocus(object sender, System.Windows.RoutedEventArgs e) { EventLostFocus?.Invoke(sender, new DNEventArgsWPF(e)); }

        #endregion



        #region Control Methods

        /// <summary>
        /// The Control methods forward their arguments unchanged to the TextBox and return its
        /// results, so any exception the TextBox throws for a bad index or length reaches the
        /// caller. Example: with Text "hello", ControlSelect(1, 3) selects "ell", giving selection
        /// start 1 and length 3.
        /// </summary>
        public void ControlSelect(int start, int length) => _control.Select(start, length);

        public void ControlClear() => _control.Clear();

        /// <summary>
        /// Line and character indices are zero-based and follow the TextBox's current layout, so
        /// when wrapping is on, one long paragraph can count as several lines.
        /// </summary>
        public int ControlGetCharacterIndexFromLineIndex(int lineIndex) => _control.GetCharacterIndexFromLineIndex(lineIndex);

        public int ControlGetLineIndexFromCharacterIndex(int charIndex) => _control.GetLineIndexFromCharacterIndex(charIndex);

        public int ControlGetLineLength(int lineIndex) => _control.GetLineLength(lineIndex);

        /// <summary>
        /// Visible line indices depend on the TextBox having been laid out inside the host, so they
        /// reflect what is shown on screen rather than the text alone.
        /// </summary>
        public int ControlGetFirstVisibleLineIndex() => _control.GetFirstVisibleLineIndex();

        public int ControlGetLastVisibleLineIndex() => _control.GetLastVisibleLineIndex();

        public void ControlScrollToLine(int lineIndex) => _control.ScrollToLine(lineIndex);

        public string ControlGetLineText(int lineIndex) => _control.GetLineText(lineIndex);

        /// <summary>
        /// The WPF result is converted by ToDNWPFSpellingError. Spelling errors are only reported
        /// after SetSpellCheckIsEnabled(true) has been called.
        /// </summary>
        public DNWPFSpellingError ControlGetSpellingError(int charIndex) => _control.GetSpellingError(charIndex).ToDNWPFSpellingError();

        public int ControlGetSpellingErrorStart(int charIndex) => _control.GetSpellingErrorStart(charIndex);

        public int ControlGetSpellingErrorLength(int charIndex) => _control.GetSpellingErrorLength(charIndex);

        /// <summary>
        /// The wrapper direction is mapped to a WPF LogicalDirection before the search, which
        /// starts at charIndex and moves forward or backward through the text.
        /// </summary>
        public int ControlGetNextSpellingErrorCharacterIndex(int charIndex, DNEnumLogicalDirectionWPF direction) => _control.GetNextSpellingErrorCharacterIndex(charIndex, direction.ToLogicalDirection());

        /// <summary>
        /// Appending text changes Text, so it raises TextChanged and, when enabled,
        /// EventTextChanged.
        /// </summary>
        public void ControlAppendText(string textData) => _control.AppendText(textData);

        public void ControlCopy() => _control.Copy();

        public void ControlCut() => _control.Cut();

        public void ControlPaste() => _control.Paste();

        public void ControlLineLeft() => _control.LineLeft();

        public void ControlLineRight() => _control.LineRight();

        public void ControlPageLeft() => _control.PageLeft();

        public void ControlPageRight() => _control.PageRight();

        public void ControlLineUp() => _control.LineUp();

        public void ControlLineDown() => _control.LineDown();

        public void ControlPageUp() => _control.PageUp();

        public void ControlPageDown() => _control.PageDown();

        public void ControlScrollToHome() => _control.ScrollToHome();

        public void ControlScrollToEnd() => _control.ScrollToEnd();

        public void ControlScrollToHorizontalOffset(double offset) => _control.ScrollToHorizontalOffset(offset);

        public void ControlScrollToVerticalOffset(double offset) => _control.ScrollToVerticalOffset(offset);

        /// <summary>
        /// Undo and Redo return the TextBox's result, which reports whether an action was
        /// performed; ControlGetCanUndo and ControlGetCanRedo tell beforehand.
        /// </summary>
        public bool ControlUndo() => _control.Undo();

        public bool ControlRedo() => _control.Redo();

        /// <summary>
        /// Closes the current undo unit so that later edits start a new unit instead of merging
        /// into the previous one.
        /// </summary>
        public void ControlLockCurrentUndoUnit() => _control.LockCurrentUndoUnit();

        public void ControlSelectAll() => _control.SelectAll();

        /// <summary>
        /// Returns the string of the hosted TextBox, which differs from calling ToString on this
        /// UserControl itself.
        /// </summary>
        public string ControlToString() => _control.ToString();

        public void ControlUpdateDefaultStyle() => _control.UpdateDefaultStyle();

        /// <summary>
        /// Mouse capture applies to the WPF element inside the host; the returned bool reports
        /// whether capture succeeded.
        /// </summary>
        public bool ControlCaptureMouse() => _control.CaptureMouse();

        public void ControlReleaseMouseCapture() => _control.ReleaseMouseCapture();

        /// <summary>
        /// Moves WPF focus to the TextBox inside the host and returns whether it took focus.
        /// </summary>
        public bool ControlFocus() => _control.Focus();

        #endregion

        #region Control Properties

        /// <summary>
        /// Each property is a getter, or a getter and setter pair, on the TextBox. WPF enums,
        /// brushes, fonts, thickness and style pass through To conversion extension methods on the
        /// way out, and setters unwrap the wrapper's field on the way in, so a null wrapper
        /// argument throws NullReferenceException.
        /// </summary>
        public DNEnumTextWrappingWPF ControlGetTextWrapping() { return _control.TextWrapping.ToDNEnumTextWrappingWPF(); }
        public void ControlSetTextWrapping(DNEnumTextWrappingWPF obj) { _control.TextWrapping = obj.ToTextWrapping(); }

        public int ControlGetMinLines() { return _control.MinLines; }
        public void ControlSetMinLines(int obj) { _control.MinLines = obj; }

        public int ControlGetMaxLines() { return _control.MaxLines; }
        public void ControlSetMaxLines(int obj) { _control.MaxLines = obj; }

        /// <summary>
        /// Setting Text replaces the whole content and raises TextChanged, so EventTextChanged
        /// fires when it is enabled.
        /// </summary>
        public string ControlGetText() { return _control.Text; }
        public void ControlSetText(string obj) { _control.Text = obj; }

        /// <summary>
        /// Limits how many characters a user can type; the TextBox treats 0 as no limit.
        /// </summary>
        public int ControlGetMaxLength() { return _control.MaxLength; }
        public void ControlSetMaxLength(int obj) { _control.MaxLength = obj; }

        public DNEnumTextAlignmentWPF ControlGetTextAlignment() { return _control.TextAlignment.ToDNEnumTextAlignmentWPF(); }
        public void ControlSetTextAlignment(DNEnumTextAlignmentWPF obj) { _control.TextAlignment = obj.ToTextAlignment(); }

        public string ControlGetSelectedText() { return _control.SelectedText; }
        /// <summary>
        /// Setting SelectedText replaces the current selection, or inserts at the caret when
        /// nothing is selected.
        /// </summary>
        public void ControlSetSelectedText(string obj) { _control.SelectedText = obj; }

        public int ControlGetSelectionLength() { return _control.SelectionLength; }
        public void ControlSetSelectionLength(int obj) { _control.SelectionLength = obj; }

        /// <summary>
        /// Selection start, length and caret index are character offsets into Text. Example: Text
        /// "abcdef", start 2 and length 2 select "cd".
        /// </summary>
        public int ControlGetSelectionStart() { return _control.SelectionStart; }
        public void ControlSetSelectionStart(int obj) { _control.SelectionStart = obj; }

        public int ControlGetCaretIndex() { return _control.CaretIndex; }
        public void ControlSetCaretIndex(int obj) { _control.CaretIndex = obj; }

        /// <summary>
        /// LineCount has no setter because it comes from layout; like the line methods it counts
        /// wrapped lines.
        /// </summary>
        public int ControlGetLineCount() { return _control.LineCount; }

        /// <summary>
        /// Returned as the WPF Typography object itself, with no wrapper conversion.
        /// </summary>
        public System.Windows.Documents.Typography ControlGetTypography() { return _control.Typography; }

        public bool ControlGetIsReadOnly() { return _control.IsReadOnly; }
        public void ControlSetIsReadOnly(bool obj) { _control.IsReadOnly = obj; }

        public bool ControlGetIsReadOnlyCaretVisible() { return _control.IsReadOnlyCaretVisible; }
        public void ControlSetIsReadOnlyCaretVisible(bool obj) { _control.IsReadOnlyCaretVisible = obj; }

        /// <summary>
        /// AcceptsReturn and AcceptsTab decide whether Enter and Tab edit the text or are left for
        /// other handling such as moving focus.
        /// </summary>
        public bool ControlGetAcceptsReturn() { return _control.AcceptsReturn; }
        public void ControlSetAcceptsReturn(bool obj) { _control.AcceptsReturn = obj; }

        public bool ControlGetAcceptsTab() { return _control.AcceptsTab; }
        public void ControlSetAcceptsTab(bool obj) { _control.AcceptsTab = obj; }

        public DNEnumScrollBarVisibilityWPF ControlGetHorizontalScrollBarVisibility() { return _control.HorizontalScrollBarVisibility.ToDNEnumScrollBarVisibilityWPF(); }
        public void ControlSetHorizontalScrollBarVisibility(DNEnumScrollBarVisibilityWPF obj) { _control.HorizontalScrollBarVisibility = obj.ToScrollBarVisibility(); }

        public DNEnumScrollBarVisibilityWPF ControlGetVerticalScrollBarVisibility() { return _control.VerticalScrollBarVisibility.ToDNEnumScrollBarVisibilityWPF(); }
        public void ControlSetVerticalScrollBarVisibility(DNEnumScrollBarVisibilityWPF obj) { _control.VerticalScrollBarVisibility = obj.ToScrollBarVisibility(); }

        /// <summary>
        /// Scroll offsets are read-only here; use ControlScrollToHorizontalOffset or
        /// ControlScrollToVerticalOffset to change them.
        /// </summary>
        public double ControlGetHorizontalOffset() { return _control.HorizontalOffset; }

        public double ControlGetVerticalOffset() { return _control.VerticalOffset; }

        public bool ControlGetCanUndo() { return _control.CanUndo; }

        public bool ControlGetCanRedo() { return _control.CanRedo; }

        /// <summary>
        /// Turning undo off empties the history, and UndoLimit caps how many units are kept.
        /// </summary>
        public bool ControlGetIsUndoEnabled() { return _control.IsUndoEnabled; }
        public void ControlSetIsUndoEnabled(bool obj) { _control.IsUndoEnabled = obj; }

        public int ControlGetUndoLimit() { return _control.UndoLimit; }
        public void ControlSetUndoLimit(int obj) { _control.UndoLimit = obj; }

        public bool ControlGetAutoWordSelection() { return _control.AutoWordSelection; }
        public void ControlSetAutoWordSelection(bool obj) { _control.AutoWordSelection = obj; }

        /// <summary>
        /// Brush getters wrap the TextBox's current brush with ToDNWPFBrush; setters assign the
        /// Brush held by the wrapper.
        /// </summary>
        public DNWPFBrush ControlGetSelectionBrush() { return _control.SelectionBrush.ToDNWPFBrush(); }
        public void ControlSetSelectionBrush(DNWPFBrush obj) { _control.SelectionBrush = obj.Brush; }

        public double ControlGetSelectionOpacity() { return _control.SelectionOpacity; }
        public void ControlSetSelectionOpacity(double obj) { _control.SelectionOpacity = obj; }

        public DNWPFBrush ControlGetCaretBrush() { return _control.CaretBrush.ToDNWPFBrush(); }
        public void ControlSetCaretBrush(DNWPFBrush obj) { _control.CaretBrush = obj.Brush; }

        public bool ControlGetIsSelectionActive() { return _control.IsSelectionActive; }

        public bool ControlGetIsInactiveSelectionHighlightEnabled() { return _control.IsInactiveSelectionHighlightEnabled; }
        public void ControlSetIsInactiveSelectionHighlightEnabled(bool obj) { _control.IsInactiveSelectionHighlightEnabled = obj; }

        public DNWPFBrush ControlGetBorderBrush() { return _control.BorderBrush.ToDNWPFBrush(); }
        public void ControlSetBorderBrush(DNWPFBrush obj) { _control.BorderBrush = obj.Brush; }

        public DNWPFThickness ControlGetBorderThickness() { return _control.BorderThickness.ToDNWPFThickness(); }
        public void ControlSetBorderThickness(DNWPFThickness obj) { _control.BorderThickness = obj.Thickness; }

        public DNWPFBrush ControlGetBackground() { return _control.Background.ToDNWPFBrush(); }
        public void ControlSetBackground(DNWPFBrush obj) { _control.Background = obj.Brush; }

        public DNWPFBrush ControlGetForeground() { return _control.Foreground.ToDNWPFBrush(); }
        public void ControlSetForeground(DNWPFBrush obj) { _control.Foreground = obj.Brush; }

        public DNWPFFontFamily ControlGetFontFamily() { return _control.FontFamily.ToDNWPFFontFamily(); }
        public void ControlSetFontFamily(DNWPFFontFamily obj) { _control.FontFamily = obj.FontFamily; }

        /// <summary>
        /// Font size is in WPF device-independent units, not Windows Forms points.
        /// </summary>
        public double ControlGetFontSize() { return _control.FontSize; }
        public void ControlSetFontSize(double obj) { _control.FontSize = obj; }

        public DNWPFFontStretch ControlGetFontStretch() { return _control.FontStretch.ToDNWPFFontStretch(); }
        public void ControlSetFontStretch(DNWPFFontStretch obj) { _control.FontStretch = obj.FontStretch; }

        public DNWPFFontStyle ControlGetFontStyle() { return _control.FontStyle.ToDNWPFFontStyle(); }
        public void ControlSetFontStyle(DNWPFFontStyle obj) { _control.FontStyle = obj.FontStyle; }

        public DNWPFFontWeight ControlGetFontWeight() { return _control.FontWeight.ToDNWPFFontWeight(); }
        public void ControlSetFontWeight(DNWPFFontWeight obj) { _control.FontWeight = obj.FontWeight; }

        public bool ControlGetIsTabStop() { return _control.IsTabStop; }
        public void ControlSetIsTabStop(bool obj) { _control.IsTabStop = obj; }

        /// <summary>
        /// Style getters and setters pass through the wrapper's Style; OverridesDefaultStyle below
        /// decides whether the theme style still applies.
        /// </summary>
        public DNWPFStyle ControlGetStyle() { return _control.Style.ToDNWPFStyle(); }
        public void ControlSetStyle(DNWPFStyle obj) { _control.Style = obj.Style; }

        public bool ControlGetOverridesDefaultStyle() { return _control.OverridesDefaultStyle; }
        public void ControlSetOverridesDefaultStyle(bool obj) { _control.OverridesDefaultStyle = obj; }

        /// <summary>
        /// Actual sizes come from WPF layout and stay 0 until the TextBox has been measured and
        /// arranged inside the host.
        /// </summary>
        public double ControlGetActualWidth() { return _control.ActualWidth; }

        public double ControlGetActualHeight() { return _control.ActualHeight; }

        public DNEnumHorizontalAlignmentWPF ControlGetHorizontalAlignment() { return _control.HorizontalAlignment.ToDNEnumHorizontalAlignmentWPF(); }
        public void ControlSetHorizontalAlignment(DNEnumHorizontalAlignmentWPF obj) { _control.HorizontalAlignment = obj.ToHorizontalAlignment(); }

        public DNEnumVerticalAlignmentWPF ControlGetVerticalAlignment() { return _control.VerticalAlignment.ToDNEnumVerticalAlignmentWPF(); }
        public void ControlSetVerticalAlignment(DNEnumVerticalAlignmentWPF obj) { _control.VerticalAlignment = obj.ToVerticalAlignment(); }

        public bool ControlGetForceCursor() { return _control.ForceCursor; }
        public void ControlSetForceCursor(bool obj) { _control.ForceCursor = obj; }

        public bool ControlGetAllowDrop() { return _control.AllowDrop; }
        public void ControlSetAllowDrop(bool obj) { _control.AllowDrop = obj; }

        /// <summary>
        /// These input-state flags are read-only and describe the WPF element, not this Windows
        /// Forms control.
        /// </summary>
        public bool ControlGetIsMouseDirectlyOver() { return _control.IsMouseDirectlyOver; }

        public bool ControlGetIsMouseOver() { return _control.IsMouseOver; }

        public bool ControlGetIsKeyboardFocusWithin() { return _control.IsKeyboardFocusWithin; }

        public bool ControlGetIsMouseCaptured() { return _control.IsMouseCaptured; }

        public bool ControlGetIsMouseCaptureWithin() { return _control.IsMouseCaptureWithin; }

        public bool ControlGetIsKeyboardFocused() { return _control.IsKeyboardFocused; }

        public bool ControlGetIsInputMethodEnabled() { return _control.IsInputMethodEnabled; }

        public double ControlGetOpacity() { return _control.Opacity; }
        public void ControlSetOpacity(double obj) { _control.Opacity = obj; }

        /// <summary>
        /// Visibility is the WPF setting; the Windows Forms Visible of this UserControl is
        /// separate.
        /// </summary>
        public DNEnumVisibilityWPF ControlGetVisibility() { return _control.Visibility.ToDNEnumVisibilityWPF(); }
        public void ControlSetVisibility(DNEnumVisibilityWPF obj) { _control.Visibility = obj.ToVisibility(); }

        /// <summary>
        /// IsFocused is WPF logical focus, while ControlGetIsKeyboardFocused reports keyboard
        /// focus.
        /// </summary>
        public bool ControlGetIsFocused() { return _control.IsFocused; }

        public bool ControlGetIsEnabled() { return _control.IsEnabled; }
        public void ControlSetIsEnabled(bool obj) { _control.IsEnabled = obj; }

        public bool ControlGetIsVisible() { return _control.IsVisible; }

        public bool ControlGetFocusable() { return _control.Focusable; }
        public void ControlSetFocusable(bool obj) { _control.Focusable = obj; }

        #endregion


        #region Disposal

        /// <summary>
        /// Disposes the designer container when present, and base.Dispose disposes child controls,
        /// including elementHost1. ClearEventHandlers is not part of this path; forwarders and
        /// subscribers are only released by calling it directly or by the finalizer.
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
        /// Designer-style setup: layout is suspended while elementHost1 is created, docked to fill
        /// and added, then resumed without forcing an immediate layout pass. Child is left null
        /// here and the constructor assigns the TextBox afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();

            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(150, 150);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;

            // 
            // DNGTextBoxControlWPF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Name = "DNGTextBoxControlWPF";
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// Reads the UI culture of the calling thread, not the TextBox's language; the tag it
        /// returns, such as "en-US", has the same format SetSpellCheckLanguage accepts.
        /// </summary>
        public string GetThreadIetfLanguageTag()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            return culture.IetfLanguageTag;
        }



        /// <summary>
        /// The TextBox's Language chooses the dictionary that spell checking uses.
        /// XmlLanguage.GetLanguage turns the IETF tag into a WPF XmlLanguage and throws for a null
        /// argument.
        /// </summary>
        public string GetSpellCheckLanguage() { return _control.Language.IetfLanguageTag; }
        public void SetSpellCheckLanguage(string obj) { _control.Language = XmlLanguage.GetLanguage(obj); }

        public bool GetSpellCheckIsEnabled() { return _control.SpellCheck.IsEnabled; }
        /// <summary>
        /// Both lines write the same IsEnabled setting on _control, once through the static
        /// attached-property setter and once through the instance's SpellCheck object. Enabling it
        /// makes the spelling-error queries return results.
        /// </summary>
        public void SetSpellCheckIsEnabled(bool obj) 
        { 
            System.Windows.Controls.SpellCheck.SetIsEnabled(_control, obj);
            _control.SpellCheck.IsEnabled = obj; 
        }

        /// <summary>
        /// The wrapper enum is mapped to and from the WPF SpellingReform used by the spell checker.
        /// </summary>
        public DNEnumSpellingReformWPF GetSpellCheckSpellingReform() { return _control.SpellCheck.SpellingReform.ToDNEnumSpellingReformWPF(); }
        public void SetSpellCheckSpellingReform(DNEnumSpellingReformWPF obj) { _control.SpellCheck.SpellingReform = obj.ToSpellingReform(); }


    }
}
