using System.Windows.Controls;


using System.Windows.Controls.Primitives;

namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Defines a bitwise flag to distinguish key states.</summary>
    public enum DNEnumKeyStatesWPF
    {
        /// <summary>The key is up.</summary>
        None = 0,

        /// <summary>The key is down.</summary>
        Down = 1,

        /// <summary>The key is toggled. A toggled key, such as the CAPS LOCK key, has an indicator light associated with it. When the key is toggled, the light is on and the key has been pressed an odd number of times since the program last checked. When the key is not toggled, the indicator light is off and the key has been pressed an even number of times since the program last checked.</summary>
        Toggled = 2
    }
}
