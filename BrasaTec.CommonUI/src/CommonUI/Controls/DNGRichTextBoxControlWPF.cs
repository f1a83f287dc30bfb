/*
 * A Windows Forms UserControl that hosts a WPF RichTextBox inside an ElementHost, so Windows Forms
 * code can use the WPF editor. The constructor builds the host first and then plugs the
 * RichTextBox into it. Each WPF event reaches callers by one path: an Enable method attaches a
 * private On handler to the inner control, and that handler raises a public event of type
 * DNEventHandlerWPF with the WPF arguments wrapped in DNEventArgsWPF. Nothing is forwarded until
 * SetEventHandlers or an individual Enable method runs. The Control, Get and Set methods pass
 * calls straight to the inner control, converting between WPF types and the DN wrapper types on
 * the way in and out.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WPF = System.Windows;

namespace BrasaTec.CommonUI.Controls
{
    public class DNGRichTextBoxControlWPF : UserControl
    {
        /// <summary>
        /// The hosted WPF editor. It is created with the UserControl and never replaced, so every
        /// Control method, spell-check accessor and forwarded event works on this same instance.
        /// </summary>
        private readonly System.Windows.Controls.RichTextBox _control = new System.Windows.Controls.RichTextBox();

        /// <summary>
        /// This flag and the 23 below each record whether the matching On handler is currently
        /// attached to _control. An Enable method sets its flag and ClearEventHandlers resets all
        /// of them, so a handler is never attached twice and can be attached again after a clear.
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
        /// InitializeComponent must run first because it is what creates elementHost1 and sets its
        /// Child to null. Assigning Child before that call would dereference a null field, and
        /// assigning it in the other order would be overwritten.
        /// </summary>
        public DNGRichTextBoxControlWPF()

        {
            InitializeComponent();
            elementHost1.Child = _control;
        }

        /// <summary>
        /// The finalizer detaches the forwarding handlers and drops outside subscribers. Any
        /// exception is swallowed because an exception escaping a finalizer would end the process.
        /// </summary>
        ~DNGRichTextBoxControlWPF()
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
        /// Created in InitializeComponent and docked to fill the UserControl, so the hosted
        /// RichTextBox takes up the whole client area.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        /// <summary>
        /// Turns on forwarding for all 24 events in one call. Each Enable method checks its own
        /// flag, so calling this again, or after some individual Enable calls, never attaches a
        /// handler a second time.
        /// </summary>
        public void SetEventHandlers()
        {
            this.EnableEventHandlerTextChanged();
            this.EnableEventHandlerSelectionChanged();
            this.EnableEventHandlerMouseDoubleClick();
            this.EnableEventHandlerMouseDown();
            this.EnableEventHandlerMouseUp();
            this.EnableEventHandlerMouseLeftButtonDown();
            this.EnableEventHandlerMouseLeftButtonUp();
            this.EnableEventHandlerMouseRightButtonDown();
            this.EnableEventHandlerMouseRightButtonUp();
            this.EnableEventHandlerMouseMove();
            this.EnableEventHandlerMouseWheel();
            this.EnableEventHandlerMouseEnter();
            this.EnableEventHandlerMouseLeave();
            this.EnableEventHandlerKeyDown();
            this.EnableEventHandlerKeyUp();
            this.EnableEventHandlerGotKeyboardFocus();
            this.EnableEventHandlerLostKeyboardFocus();
            this.EnableEventHandlerTextInput();
            this.EnableEventHandlerDragEnter();
            this.EnableEventHandlerDragOver();
            this.EnableEventHandlerDragLeave();
            this.EnableEventHandlerDrop();
            this.EnableEventHandlerGotFocus();
            this.EnableEventHandlerLostFocus();
        }

        /// <summary>
        /// The pattern shared by all Enable methods: attach only while the flag is false, then set
        /// the flag. For example, two calls leave one handler on TextChanged, so a single edit
        /// raises EventTextChanged once, not twice.
        /// </summary>
        public void EnableEventHandlerTextChanged()
        {
            if (!_eventHandlersTextChangedSet) _control.TextChanged += OnTextChanged;
            _eventHandlersTextChangedSet = true;
        }

        /// <summary>
        /// SelectionChanged also fires when the caret moves with no text selected, because the
        /// caret is an empty selection.
        /// </summary>
        public void EnableEventHandlerSelectionChanged()
        {
            if (!_eventHandlersSelectionChangedSet) _control.SelectionChanged += OnSelectionChanged;
            _eventHandlersSelectionChangedSet = true;
        }

        /// <summary>
        /// MouseDoubleClick comes from the WPF Control base class and is raised on the second click
        /// of a pair.
        /// </summary>
        public void EnableEventHandlerMouseDoubleClick()
        {
            if (!_eventHandlersMouseDoubleClickSet) _control.MouseDoubleClick += OnMouseDoubleClick;
            _eventHandlersMouseDoubleClickSet = true;
        }

        /// <summary>
        /// MouseDown and MouseUp cover every button. The left and right variants below are separate
        /// subscriptions, so enabling both kinds forwards one press through two public events.
        /// </summary>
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
        /// MouseMove fires for every pointer movement over the control. Each one allocates a new
        /// DNEventArgsWPF once forwarding is on.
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

        /// <summary>
        /// The keyboard focus events track real keyboard focus. GotFocus and LostFocus, enabled
        /// further down, track logical focus, so the two pairs can fire at different times.
        /// </summary>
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

        public void EnableEventHandlerTextInput()
        {
            if (!_eventHandlersTextInputSet) _control.TextInput += OnTextInput;
            _eventHandlersTextInputSet = true;
        }

        /// <summary>
        /// The four drag events depend on the control accepting drops, which callers can change
        /// through ControlSetAllowDrop.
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
        /// Detaches every On handler and resets every flag so that a later Enable call can attach
        /// again. Removing a handler that was never attached has no effect, so this is valid in any
        /// state. Every public event is then set to null, which removes all outside subscribers:
        /// after a clear, re-enabling forwarding delivers nothing until callers subscribe again.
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
            // Assigning null works here because these are field-like events declared in this
            // class. Outside code can only add or remove its own handlers.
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
        /// Raised only by OnTextChanged, and only while EnableEventHandlerTextChanged is in effect.
        /// In all these public events the sender is the inner WPF RichTextBox, not this
        /// UserControl, because the On handlers pass on the sender they receive.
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

        /// <summary>
        /// The null-conditional invoke means nothing is allocated or called when no one is
        /// subscribed. Otherwise the WPF arguments are wrapped in a fresh DNEventArgsWPF on each
        /// call.
        /// </summary>
        private void OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            EventTextChanged?.Invoke(sender, new DNEventArgsWPF(e));
        }

        /// <summary>
        /// SelectionChanged supplies plain RoutedEventArgs, which is wrapped the same way as the
        /// more specific argument types.
        /// </summary>
        private void OnSelectionChanged(object sender, WPF.RoutedEventArgs e)
        {
            EventSelectionChanged?.Invoke(sender, new DNEventArgsWPF(e));
        }
        /// <summary>
        /// MouseButtonEventArgs are shared by the double-click, down, up and per-button handlers.
        /// Each handler wraps them separately for its own public event.
        /// </summary>
        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EventMouseDoubleClick?.Invoke(sender, new DNEventArgsWPF(e));
        }
        private void OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EventMouseDown?.Invoke(sender, new DNEventArgsWPF(e));
        }
        private void OnMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EventMouseUp?.Invoke(sender, new DNEventArgsWPF(e));
        }
        private void OnMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EventMouseLeftButtonDown?.Invoke(sender, new DNEventArgsWPF(e));
        }
        private void OnMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EventMouseLeftButtonUp?.Invoke(sender, new DNEventArgsWPF(e));
        }
        private void OnMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EventMouseRightButtonDown?.Invoke(sender, new DNEventArgsWPF(e));
        }
        private void OnMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            EventMouseRightButtonUp?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            EventMouseMove?.Invoke(sender, new DNEventArgsWPF(e));
        }

        /// <summary>
        /// MouseWheelEventArgs carries the wheel delta, and it reaches subscribers only inside the
        /// DNEventArgsWPF wrapper.
        /// </summary>
        private void OnMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            EventMouseWheel?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            EventMouseEnter?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            EventMouseLeave?.Invoke(sender, new DNEventArgsWPF(e));
        }

        /// <summary>
        /// Key events pass the WPF KeyEventArgs through the wrapper, so subscribers see WPF key
        /// values, not Windows Forms Keys.
        /// </summary>
        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            EventKeyDown?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            EventKeyUp?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            EventGotKeyboardFocus?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            EventLostKeyboardFocus?.Invoke(sender, new DNEventArgsWPF(e));
        }

        /// <summary>
        /// TextInput carries the composed text of the input, which may be more than one key press.
        /// </summary>
        private void OnTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            EventTextInput?.Invoke(sender, new DNEventArgsWPF(e));
        }

        /// <summary>
        /// The drag handlers share WPF DragEventArgs, which is distinct from the Windows Forms type
        /// of the same name.
        /// </summary>
        private void OnDragEnter(object sender, WPF.DragEventArgs e)
        {
            EventDragEnter?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnDragOver(object sender, WPF.DragEventArgs e)
        {
            EventDragOver?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnDragLeave(object sender, WPF.DragEventArgs e)
        {
            EventDragLeave?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnDrop(object sender, WPF.DragEventArgs e)
        {
            EventDrop?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnGotFocus(object sender, WPF.RoutedEventArgs e)
        {
            EventGotFocus?.Invoke(sender, new DNEventArgsWPF(e));
        }

        private void OnLostFocus(object sender, WPF.RoutedEventArgs e)
        {
            EventLostFocus?.Invoke(sender, new DNEventArgsWPF(e));
        }

        /// <summary>
        /// The point is unwrapped through its Point member and interpreted in the inner control's
        /// coordinates. With snapToText false, WPF yields no position when the point is not over
        /// text.
        /// </summary>
        public DNWPFTextPointer ControlGetPositionFromPoint(DNWPFPoint point, bool snapToText)
        {
            return _control.GetPositionFromPoint(point.Point, snapToText).ToDNWPFTextPointer();
        }

        /// <summary>
        /// WPF reports spelling errors only while spell checking is on for _control, as set by
        /// SetSpellCheckIsEnabled, and gives no error object when the position has no misspelling.
        /// </summary>
        public DNWPFSpellingError ControlGetSpellingError(DNWPFTextPointer position)
        {
            return _control.GetSpellingError(position.TextPointer).ToDNWPFSpellingError();
        }

        /// <summary>
        /// Unlike its neighbours, this returns the raw WPF TextRange instead of a DN wrapper, so
        /// callers need the WPF types.
        /// </summary>
        public System.Windows.Documents.TextRange ControlGetSpellingErrorRange(DNWPFTextPointer position)
        {
            return _control.GetSpellingErrorRange(position.TextPointer);
        }

        /// <summary>
        /// The direction is converted with ToLogicalDirection, and the search starts from the
        /// unwrapped TextPointer. As with the other spelling calls, results depend on spell
        /// checking being enabled.
        /// </summary>
        public DNWPFTextPointer ControlGetNextSpellingErrorPosition(DNWPFTextPointer position, DNEnumLogicalDirectionWPF direction)
        {
            return _control.GetNextSpellingErrorPosition(position.TextPointer, direction.ToLogicalDirection()).ToDNWPFTextPointer();
        }

        /// <summary>
        /// AppendText adds the string at the end of the current FlowDocument, not at the caret.
        /// </summary>
        public void ControlAppendText(string textData)
        {
            _control.AppendText(textData);
        }

        /// <summary>
        /// Copy, Cut and Paste work through the system clipboard and act on the current selection
        /// of _control.
        /// </summary>
        public void ControlCopy()
        {
            _control.Copy();
        }

        public void ControlCut()
        {
            _control.Cut();
        }

        public void ControlPaste()
        {
            _control.Paste();
        }

        /// <summary>
        /// The line and page methods scroll by one line or one viewport in the named direction
        /// without moving the caret.
        /// </summary>
        public void ControlLineLeft()
        {
            _control.LineLeft();
        }

        public void ControlLineRight()
        {
            _control.LineRight();
        }

        public void ControlPageLeft()
        {
            _control.PageLeft();
        }

        public void ControlPageRight()
        {
            _control.PageRight();
        }

        public void ControlLineUp()
        {
            _control.LineUp();
        }

        public void ControlLineDown()
        {
            _control.LineDown();
        }

        public void ControlPageUp()
        {
            _control.PageUp();
        }

        public void ControlPageDown()
        {
            _control.PageDown();
        }

        public void ControlScrollToHome()
        {
            _control.ScrollToHome();
        }

        public void ControlScrollToEnd()
        {
            _control.ScrollToEnd();
        }

        /// <summary>
        /// Offsets are in WPF device-independent units, matching the values returned by
        /// ControlGetHorizontalOffset and ControlGetVerticalOffset.
        /// </summary>
        public void ControlScrollToHorizontalOffset(double offset)
        {
            _control.ScrollToHorizontalOffset(offset);
        }

        public void ControlScrollToVerticalOffset(double offset)
        {
            _control.ScrollToVerticalOffset(offset);
        }

        /// <summary>
        /// Returns false when nothing was undone, for example when the undo stack is empty or undo
        /// is disabled through ControlSetIsUndoEnabled.
        /// </summary>
        public bool ControlUndo()
        {
            return _control.Undo();
        }

        public bool ControlRedo()
        {
            return _control.Redo();
        }

        /// <summary>
        /// Closes the current undo unit so that later typing starts a new unit instead of merging
        /// into the one already open.
        /// </summary>
        public void ControlLockCurrentUndoUnit()
        {
            _control.LockCurrentUndoUnit();
        }

        public void ControlSelectAll()
        {
            _control.SelectAll();
        }

        public string ControlToString()
        {
            return _control.ToString();
        }

        public void ControlUpdateDefaultStyle()
        {
            _control.UpdateDefaultStyle();
        }

        /// <summary>
        /// CaptureMouse returns false when capture cannot be taken. A successful capture holds
        /// until ControlReleaseMouseCapture runs or WPF ends it.
        /// </summary>
        public bool ControlCaptureMouse()
        {
            return _control.CaptureMouse();
        }

        public void ControlReleaseMouseCapture()
        {
            _control.ReleaseMouseCapture();
        }

        public bool ControlFocus()
        {
            return _control.Focus();
        }

        /// <summary>
        /// The getter wraps the live FlowDocument, and the setter replaces the document of _control
        /// with the one inside the wrapper.
        /// </summary>
        public DNWPFFlowDocument ControlGetDocument()
        {
            return _control.Document.ToDNWPFFlowDocument();
        }

        public void ControlSetDocument(DNWPFFlowDocument obj)
        {
            _control.Document = obj.FlowDocument;
        }

        /// <summary>
        /// When IsDocumentEnabled is true, embedded UI elements and hyperlinks inside the document
        /// respond to input.
        /// </summary>
        public bool ControlGetIsDocumentEnabled()
        {
            return _control.IsDocumentEnabled;
        }

        public void ControlSetIsDocumentEnabled(bool obj)
        {
            _control.IsDocumentEnabled = obj;
        }

        public DNWPFTextSelection ControlGetSelection()
        {
            return _control.Selection.ToDNWPFTextSelection();
        }

        /// <summary>
        /// CaretPosition is a WPF TextPointer into the current document. The setter unwraps the
        /// given pointer and assigns it directly.
        /// </summary>
        public DNWPFTextPointer ControlGetCaretPosition()
        {
            return _control.CaretPosition.ToDNWPFTextPointer();
        }

        public void ControlSetCaretPosition(DNWPFTextPointer obj)
        {
            _control.CaretPosition = obj.TextPointer;
        }

        public bool ControlGetIsReadOnly()
        {
            return _control.IsReadOnly;
        }

        public void ControlSetIsReadOnly(bool obj)
        {
            _control.IsReadOnly = obj;
        }

        public bool ControlGetIsReadOnlyCaretVisible()
        {
            return _control.IsReadOnlyCaretVisible;
        }

        public void ControlSetIsReadOnlyCaretVisible(bool obj)
        {
            _control.IsReadOnlyCaretVisible = obj;
        }

        /// <summary>
        /// AcceptsReturn and AcceptsTab decide whether Enter and Tab are inserted as text or left
        /// for focus navigation.
        /// </summary>
        public bool ControlGetAcceptsReturn()
        {
            return _control.AcceptsReturn;
        }

        public void ControlSetAcceptsReturn(bool obj)
        {
            _control.AcceptsReturn = obj;
        }

        public bool ControlGetAcceptsTab()
        {
            return _control.AcceptsTab;
        }

        public void ControlSetAcceptsTab(bool obj)
        {
            _control.AcceptsTab = obj;
        }

        /// <summary>
        /// Scroll bar visibility is converted both ways between the DN enum and the WPF
        /// ScrollBarVisibility enum.
        /// </summary>
        public DNEnumScrollBarVisibilityWPF ControlGetHorizontalScrollBarVisibility()
        {
            return _control.HorizontalScrollBarVisibility.ToDNEnumScrollBarVisibilityWPF();
        }

        public void ControlSetHorizontalScrollBarVisibility(DNEnumScrollBarVisibilityWPF obj)
        {
            _control.HorizontalScrollBarVisibility = obj.ToScrollBarVisibility();
        }

        public DNEnumScrollBarVisibilityWPF ControlGetVerticalScrollBarVisibility()
        {
            return _control.VerticalScrollBarVisibility.ToDNEnumScrollBarVisibilityWPF();
        }

        public void ControlSetVerticalScrollBarVisibility(DNEnumScrollBarVisibilityWPF obj)
        {
            _control.VerticalScrollBarVisibility = obj.ToScrollBarVisibility();
        }

        public double ControlGetHorizontalOffset()
        {
            return _control.HorizontalOffset;
        }

        public double ControlGetVerticalOffset()
        {
            return _control.VerticalOffset;
        }

        /// <summary>
        /// CanUndo and CanRedo report what the undo stack holds right now, so they can change after
        /// any edit.
        /// </summary>
        public bool ControlGetCanUndo()
        {
            return _control.CanUndo;
        }

        public bool ControlGetCanRedo()
        {
            return _control.CanRedo;
        }

        public bool ControlGetIsUndoEnabled()
        {
            return _control.IsUndoEnabled;
        }

        public void ControlSetIsUndoEnabled(bool obj)
        {
            _control.IsUndoEnabled = obj;
        }

        /// <summary>
        /// In WPF an UndoLimit of -1 means unlimited undo depth.
        /// </summary>
        public int ControlGetUndoLimit()
        {
            return _control.UndoLimit;
        }

        public void ControlSetUndoLimit(int obj)
        {
            _control.UndoLimit = obj;
        }

        public bool ControlGetAutoWordSelection()
        {
            return _control.AutoWordSelection;
        }

        public void ControlSetAutoWordSelection(bool obj)
        {
            _control.AutoWordSelection = obj;
        }

        public DNWPFBrush ControlGetSelectionBrush()
        {
            return _control.SelectionBrush.ToDNWPFBrush();
        }

        public void ControlSetSelectionBrush(DNWPFBrush obj)
        {
            _control.SelectionBrush = obj.Brush;
        }

        /// <summary>
        /// SelectionOpacity is a value from 0 to 1 that sets how strongly SelectionBrush is painted
        /// over the selected text.
        /// </summary>
        public double ControlGetSelectionOpacity()
        {
            return _control.SelectionOpacity;
        }

        public void ControlSetSelectionOpacity(double obj)
        {
            _control.SelectionOpacity = obj;
        }

        public DNWPFBrush ControlGetCaretBrush()
        {
            return _control.CaretBrush.ToDNWPFBrush();
        }

        public void ControlSetCaretBrush(DNWPFBrush obj)
        {
            _control.CaretBrush = obj.Brush;
        }

        /// <summary>
        /// IsSelectionActive is true while the control holds keyboard focus.
        /// IsInactiveSelectionHighlightEnabled decides whether the selection stays highlighted when
        /// focus leaves.
        /// </summary>
        public bool ControlGetIsSelectionActive()
        {
            return _control.IsSelectionActive;
        }

        public bool ControlGetIsInactiveSelectionHighlightEnabled()
        {
            return _control.IsInactiveSelectionHighlightEnabled;
        }

        public void ControlSetIsInactiveSelectionHighlightEnabled(bool obj)
        {
            _control.IsInactiveSelectionHighlightEnabled = obj;
        }

        public DNWPFBrush ControlGetBorderBrush()
        {
            return _control.BorderBrush.ToDNWPFBrush();
        }

        public void ControlSetBorderBrush(DNWPFBrush obj)
        {
            _control.BorderBrush = obj.Brush;
        }

        /// <summary>
        /// The thickness wrapper exposes the WPF Thickness through its Thickness member, which the
        /// setter assigns unchanged.
        /// </summary>
        public DNWPFThickness ControlGetBorderThickness()
        {
            return _control.BorderThickness.ToDNWPFThickness();
        }

        public void ControlSetBorderThickness(DNWPFThickness obj)
        {
            _control.BorderThickness = obj.Thickness;
        }

        public DNWPFBrush ControlGetBackground()
        {
            return _control.Background.ToDNWPFBrush();
        }

        public void ControlSetBackground(DNWPFBrush obj)
        {
            _control.Background = obj.Brush;
        }

        public DNWPFBrush ControlGetForeground()
        {
            return _control.Foreground.ToDNWPFBrush();
        }

        public void ControlSetForeground(DNWPFBrush obj)
        {
            _control.Foreground = obj.Brush;
        }

        /// <summary>
        /// The font getters and setters below all convert between a WPF font value and its DN
        /// wrapper, reading the wrapped value through the matching member.
        /// </summary>
        public DNWPFFontFamily ControlGetFontFamily()
        {
            return _control.FontFamily.ToDNWPFFontFamily();
        }

        public void ControlSetFontFamily(DNWPFFontFamily obj)
        {
            _control.FontFamily = obj.FontFamily;
        }

        public double ControlGetFontSize()
        {
            return _control.FontSize;
        }

        public void ControlSetFontSize(double obj)
        {
            _control.FontSize = obj;
        }

        public DNWPFFontStretch ControlGetFontStretch()
        {
            return _control.FontStretch.ToDNWPFFontStretch();
        }

        public void ControlSetFontStretch(DNWPFFontStretch obj)
        {
            _control.FontStretch = obj.FontStretch;
        }

        public DNWPFFontStyle ControlGetFontStyle()
        {
            return _control.FontStyle.ToDNWPFFontStyle();
        }

        public void ControlSetFontStyle(DNWPFFontStyle obj)
        {
            _control.FontStyle = obj.FontStyle;
        }

        public DNWPFFontWeight ControlGetFontWeight()
        {
            return _control.FontWeight.ToDNWPFFontWeight();
        }

        public void ControlSetFontWeight(DNWPFFontWeight obj)
        {
            _control.FontWeight = obj.FontWeight;
        }

        public bool ControlGetIsTabStop()
        {
            return _control.IsTabStop;
        }

        public void ControlSetIsTabStop(bool obj)
        {
            _control.IsTabStop = obj;
        }

        /// <summary>
        /// Setting a Style replaces the one applied to _control. OverridesDefaultStyle controls
        /// whether the theme's default style is still used.
        /// </summary>
        public DNWPFStyle ControlGetStyle()
        {
            return _control.Style.ToDNWPFStyle();
        }

        public void ControlSetStyle(DNWPFStyle obj)
        {
            _control.Style = obj.Style;
        }

        public bool ControlGetOverridesDefaultStyle()
        {
            return _control.OverridesDefaultStyle;
        }

        public void ControlSetOverridesDefaultStyle(bool obj)
        {
            _control.OverridesDefaultStyle = obj;
        }

        /// <summary>
        /// ActualWidth and ActualHeight come from WPF layout, so they stay 0 until _control has
        /// been measured and arranged inside the host.
        /// </summary>
        public double ControlGetActualWidth()
        {
            return _control.ActualWidth;
        }

        public double ControlGetActualHeight()
        {
            return _control.ActualHeight;
        }

        public DNEnumHorizontalAlignmentWPF ControlGetHorizontalAlignment()
        {
            return _control.HorizontalAlignment.ToDNEnumHorizontalAlignmentWPF();
        }

        public void ControlSetHorizontalAlignment(DNEnumHorizontalAlignmentWPF obj)
        {
            _control.HorizontalAlignment = obj.ToHorizontalAlignment();
        }

        public DNEnumVerticalAlignmentWPF ControlGetVerticalAlignment()
        {
            return _control.VerticalAlignment.ToDNEnumVerticalAlignmentWPF();
        }

        public void ControlSetVerticalAlignment(DNEnumVerticalAlignmentWPF obj)
        {
            _control.VerticalAlignment = obj.ToVerticalAlignment();
        }

        /// <summary>
        /// ForceCursor makes the WPF cursor of _control win over cursors requested by child
        /// elements.
        /// </summary>
        public bool ControlGetForceCursor()
        {
            return _control.ForceCursor;
        }

        public void ControlSetForceCursor(bool obj)
        {
            _control.ForceCursor = obj;
        }

        public bool ControlGetAllowDrop()
        {
            return _control.AllowDrop;
        }

        public void ControlSetAllowDrop(bool obj)
        {
            _control.AllowDrop = obj;
        }

        /// <summary>
        /// These read-only checks report live mouse and keyboard state on _control, which is
        /// separate from the focus state of the Windows Forms host.
        /// </summary>
        public bool ControlGetIsMouseDirectlyOver()
        {
            return _control.IsMouseDirectlyOver;
        }

        public bool ControlGetIsMouseOver()
        {
            return _control.IsMouseOver;
        }

        public bool ControlGetIsKeyboardFocusWithin()
        {
            return _control.IsKeyboardFocusWithin;
        }

        public bool ControlGetIsMouseCaptured()
        {
            return _control.IsMouseCaptured;
        }

        public bool ControlGetIsMouseCaptureWithin()
        {
            return _control.IsMouseCaptureWithin;
        }

        public bool ControlGetIsKeyboardFocused()
        {
            return _control.IsKeyboardFocused;
        }

        public bool ControlGetIsInputMethodEnabled()
        {
            return _control.IsInputMethodEnabled;
        }

        /// <summary>
        /// WPF Opacity runs from 0, fully transparent, to 1, fully opaque.
        /// </summary>
        public double ControlGetOpacity()
        {
            return _control.Opacity;
        }

        public void ControlSetOpacity(double obj)
        {
            _control.Opacity = obj;
        }

        /// <summary>
        /// The WPF Visibility enum has three values. Collapsed, unlike Hidden, also releases the
        /// layout space.
        /// </summary>
        public DNEnumVisibilityWPF ControlGetVisibility()
        {
            return _control.Visibility.ToDNEnumVisibilityWPF();
        }

        public void ControlSetVisibility(DNEnumVisibilityWPF obj)
        {
            _control.Visibility = obj.ToVisibility();
        }

        public bool ControlGetIsFocused()
        {
            return _control.IsFocused;
        }

        public bool ControlGetIsEnabled()
        {
            return _control.IsEnabled;
        }

        /// <summary>
        /// Disabling _control also stops it from receiving input, so the forwarded mouse and key
        /// events go quiet.
        /// </summary>
        public void ControlSetIsEnabled(bool obj)
        {
            _control.IsEnabled = obj;
        }

        public bool ControlGetIsVisible()
        {
            return _control.IsVisible;
        }

        public bool ControlGetFocusable()
        {
            return _control.Focusable;
        }

        public void ControlSetFocusable(bool obj)
        {
            _control.Focusable = obj;
        }
        /// <summary>
        /// Disposes the designer container when one exists, then lets the base UserControl dispose
        /// its child controls, which include elementHost1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    #region Component Designer generated code

    /// <summary>
    /// InitializeComponent never assigns this container, so it stays null and the check in Dispose
    /// skips it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
            // DNGRichTextBoxControlWPF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.Name = "DNGRichTextBoxControlWPF";
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Reads the UI culture of the calling thread, for example en-US, and does not touch
        /// _control. Its result has the form that SetSpellCheckLanguage accepts.
        /// </summary>
        public string GetThreadIetfLanguageTag()
        {
            return System.Threading.Thread.CurrentThread.CurrentUICulture.IetfLanguageTag;
        }

            /// <summary>
            /// The Language of _control, read here as an IETF tag, is the language WPF spell
            /// checking uses for the text.
            /// </summary>
            public string GetSpellCheckLanguage()
            {
                return _control.Language.IetfLanguageTag;
            }

            /// <summary>
            /// XmlLanguage.GetLanguage turns a tag such as en-US into a WPF language and throws for
            /// a null or malformed tag. Nothing is changed when it throws.
            /// </summary>
            public void SetSpellCheckLanguage(string obj)
            {
                _control.Language = System.Windows.Markup.XmlLanguage.GetLanguage(obj);
            }
            /// <summary>
            /// Reports whether WPF spell checking is currently on for _control.
            /// ControlGetSpellingError and related calls find errors only while it is.
            /// </summary>
            public bool GetSpellCheckIsEnabled()
            {
                return _control.SpellCheck.IsEnabled;
            }

            /// <summary>
            /// Both statements write the same SpellCheck.IsEnabled dependency property on _control,
            /// first through the static setter and then through the instance, so the control ends
            /// up with the given value.
            /// </summary>
            public void SetSpellCheckIsEnabled(bool obj)
            {
                System.Windows.Controls.SpellCheck.SetIsEnabled(_control, obj);
                _control.SpellCheck.IsEnabled = obj;
            }
            /// <summary>
            /// SpellingReform chooses between the pre-reform and post-reform spelling rules used by
            /// WPF spell checking for languages such as German and French.
            /// </summary>
            public DNEnumSpellingReformWPF GetSpellCheckSpellingReform()
            {
                return _control.SpellCheck.SpellingReform.ToDNEnumSpellingReformWPF();
            }

            /// <summary>
            /// The DN enum is converted with ToSpellingReform before it is assigned to the
            /// SpellCheck of _control.
            /// </summary>
            public void SetSpellCheckSpellingReform(DNEnumSpellingReformWPF obj)
            {
                _control.SpellCheck.SpellingReform = obj.ToSpellingReform();
            }
    }
}
