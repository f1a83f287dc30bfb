using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BrasaTec.CommonUI
{ 
    /// <summary>Represents the method that will handle the DNEvent event.</summary>
    public delegate void DNEventHandler(object sender, DNEventArgs e);

    /// <summary>Represents the method that will handle the DNEventWPF event.</summary>
    public delegate void DNEventHandlerWPF(object sender, DNEventArgsWPF e);

}
