/*
 * Wraps a raw event-argument object from either Windows Forms or WPF so callers can read and set
 * common properties without referencing those framework types. Each accessor type-tests the stored
 * object on every call. When the test fails, getters fall back to a neutral value (false, zero,
 * None, -1 or null) and setters do nothing. Key codes and key states go through a generic enum
 * converter into this library's own enum types. Instances can be created only inside this
 * assembly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrasaTec.CommonUI
{
    /// <summary>
    /// Windows Forms flavour: keyboard members read a KeyEventArgs, while drag data comes back
    /// through a DragEventArgs accessor.
    /// </summary>
    public class DNEventArgs {

        /// <summary>
        /// Held as object so one wrapper can carry any argument type; fixed at construction.
        /// </summary>
        private readonly object _eventArgs;

        internal DNEventArgs(object eventArgs) {
            _eventArgs = eventArgs;
        }

        /// <summary>
        /// Only a key argument carries Handled here: for a drag or other argument the getter
        /// reports false and the setter drops the value.
        /// </summary>
        public bool Handled {
            get {
                if (_eventArgs is System.Windows.Forms.KeyEventArgs eventArg)
                {
                    return eventArg.Handled;
                }
                return false;
            }
            set {
                if (_eventArgs is System.Windows.Forms.KeyEventArgs eventArg)
                {
                    eventArg.Handled = value;
                }
            }
        }
        public bool Alt => _eventArgs is System.Windows.Forms.KeyEventArgs eventArg1 && eventArg1.Alt;

        public bool Control => _eventArgs is System.Windows.Forms.KeyEventArgs eventArg1 && eventArg1.Control;

        public bool Shift => _eventArgs is System.Windows.Forms.KeyEventArgs eventArg1 && eventArg1.Shift;

        /// <summary>
        /// For a non-key argument the value converted is Keys.None.
        /// </summary>
        public Controls.DNEnumKeys KeyCode {
            get {
                var keyCode = _eventArgs is System.Windows.Forms.KeyEventArgs eventArg ? eventArg.KeyCode : System.Windows.Forms.Keys.None;
                return BrasaTec.Common.Extension.Extensions.ConvertEnumToEnum<System.Windows.Forms.Keys, Controls.DNEnumKeys>(keyCode);
            }
        }
        public int KeyValue => _eventArgs is System.Windows.Forms.KeyEventArgs eventArg ? eventArg.KeyValue : 0;
        
        /// <summary>
        /// KeyData includes the modifier flags, so Ctrl+A arrives as Keys.A | Keys.Control before
        /// conversion.
        /// </summary>
        public Controls.DNEnumKeys KeyData {
            get {
                var keyData = _eventArgs is System.Windows.Forms.KeyEventArgs eventArg ? eventArg.KeyData : System.Windows.Forms.Keys.None;
                return BrasaTec.Common.Extension.Extensions.ConvertEnumToEnum<System.Windows.Forms.Keys, Controls.DNEnumKeys>(keyData);
            }
        }
        /// <summary>
        /// Setting this on a key-down argument stops the following KeyPress event; it is ignored
        /// for other argument kinds.
        /// </summary>
        public bool SuppressKeyPress {
            get => _eventArgs is System.Windows.Forms.KeyEventArgs eventArg && eventArg.SuppressKeyPress;
            set {
                if (_eventArgs is System.Windows.Forms.KeyEventArgs eventArg)
                    eventArg.SuppressKeyPress = value;
            }
        }
        /// <summary>
        /// Yields null rather than throwing when the stored argument is not a drag argument, so
        /// check IsDragEventArgs first.
        /// </summary>
        public System.Windows.Forms.DragEventArgs GetDragEventArgs => _eventArgs as System.Windows.Forms.DragEventArgs;
        public override string ToString() {
            return _eventArgs.ToString();
        }
        public bool IsDragEventArgs => _eventArgs is System.Windows.Forms.DragEventArgs;
    }
    /// <summary>
    /// WPF flavour: Handled applies to any RoutedEventArgs, key members to KeyEventArgs, and the
    /// Is... properties let callers find the concrete kind.
    /// </summary>
    public class DNEventArgsWPF
    {

        private readonly object _eventArgs;

        internal DNEventArgsWPF(object eventArgs)
        {
            _eventArgs = eventArgs;
        }

        public bool Handled
        {
            get
            {
                if (_eventArgs is RoutedEventArgs eventArg)
                {
                    return eventArg.Handled;
                }
                return false;
            }
            set
            {
                if (_eventArgs is RoutedEventArgs eventArg)
                {
                    eventArg.Handled = value;
                }
            }
        }

        /// <summary>
        /// Casts the WPF Key enum to its integer; -1 marks a non-key argument, since Key.None is 0.
        /// </summary>
        public int Key => _eventArgs is KeyEventArgs eventArg ? (int)eventArg.Key : -1;
        public bool IsDown => _eventArgs is KeyEventArgs eventArg && eventArg.IsDown;
        public bool IsToggled => _eventArgs is KeyEventArgs eventArg && eventArg.IsToggled;
        public bool IsRepeat => _eventArgs is KeyEventArgs eventArg && eventArg.IsRepeat;
        public bool IsUp => _eventArgs is KeyEventArgs eventArg && eventArg.IsUp;
        public Controls.DNEnumKeyStatesWPF GetKeyStates {
            get {
                if (_eventArgs is KeyEventArgs eventArg)
                {
                   return BrasaTec.Common.Extension.Extensions.ConvertEnumToEnum<System.Windows.Input.KeyStates, Controls.DNEnumKeyStatesWPF>(eventArg.KeyStates);

                }
                return Controls.DNEnumKeyStatesWPF.None;
            }
        }

        public override string ToString()
        {
            return _eventArgs.ToString();
        }

        /// <summary>
        /// These tests follow WPF inheritance, so several can be true at once: mouse-button,
        /// mouse-wheel and query-cursor arguments also report IsMouseEventArgs, and each kind
        /// tested here is also a RoutedEventArgs.
        /// </summary>
        public bool IsTextChangedEventArgs => _eventArgs is TextChangedEventArgs;
        public bool IsRoutedEventArgs => _eventArgs is RoutedEventArgs;
        public bool IsMouseWheelEventArgs => _eventArgs is MouseWheelEventArgs;
        public bool IsKeyEventArgs => _eventArgs is KeyEventArgs;
        public bool IsTextCompositionEventArgs => _eventArgs is TextCompositionEventArgs;
        public bool IsMouseButtonEventArgs => _eventArgs is MouseButtonEventArgs;
        public bool IsMouseEventArgs => _eventArgs is MouseEventArgs;
        public bool IsQueryCursorEventArgs => _eventArgs is QueryCursorEventArgs;
        public bool IsQueryContinueDragEventArgs => _eventArgs is QueryContinueDragEventArgs;
        public bool IsGiveFeedbackEventArgs => _eventArgs is GiveFeedbackEventArgs;
        public bool IsDragEventArgs => _eventArgs is DragEventArgs;
        public bool IsContextMenuEventArgs => _eventArgs is ContextMenuEventArgs;
        public bool IsKeyboardFocusChangedEventArgs => _eventArgs is KeyboardFocusChangedEventArgs;
    }
}
