using System.Windows.Controls;
using System.Windows.Forms;

namespace BrasaTec.CommonUI.Controls
{
    /// <summary>Determines where a new element is inserted relative to the current element.</summary>
    /*-----------------------------------------------------------------------------------------*/
    public enum DNEnumHtmlElementInsertionOrientation
    {
        /// <summary>A new HtmlElement instance created by the <see cref="System.Windows.Forms.WebBrowser"/> instance is placed immediately before the current HtmlElement instance.</summary>
        BeforeBegin = 0,

        /// <summary>A new HtmlElement instance created by the <see cref="System.Windows.Forms.WebBrowser"/> instance is placed immediately after the opening HTML tag for the current HtmlElement instance.</summary>
        AfterBegin = 1,

        /// <summary>A new HtmlElement instance created by the <see cref="System.Windows.Forms.WebBrowser"/> instance is placed immediately before the closing HTML tag of the current HtmlElement instance.</summary>
        BeforeEnd = 2,

        /// <summary>A new HtmlElement instance created by the <see cref="System.Windows.Forms.WebBrowser"/> instance is placed immediately after the current HtmlElement instance.</summary>
        AfterEnd = 3
    }
    /*-----------------------------------------------------------------------------------------*/
}
