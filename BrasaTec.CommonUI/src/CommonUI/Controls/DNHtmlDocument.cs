/*
 * Wraps the WinForms HtmlElement and HtmlElementCollection types in public classes whose calls
 * forward directly, with Get and Set methods in place of the underlying properties. Any method
 * that returns an element or collection wraps the result in a new wrapper, so walking the tree
 * creates fresh wrapper objects at every step while the DOM nodes underneath are shared. The raw
 * objects can be reached only inside this assembly, through the internal Value property and the
 * internal constructors.
 */
using System.Linq;
using System.Windows.Forms;

namespace BrasaTec.CommonUI.Controls
{
    /// <summary>
    /// Every method dereferences the held element. An instance made with the public constructor, or
    /// one wrapped around a null result, throws NullReferenceException on any call.
    /// </summary>
    public class DNHtmlElement
    {
        private HtmlElement _element = null;

        /// <summary>
        /// Lets code in this assembly unwrap an element, as AppendChild and InsertAdjacentElement
        /// do with their argument.
        /// </summary>
        internal HtmlElement Value { get => _element; }

        public DNHtmlElement()
        {
        }
        internal DNHtmlElement(HtmlElement element)
        {
            _element = element;
        }
        /// <summary>
        /// The argument is unwrapped before it is appended. The result is a new wrapper around the
        /// element returned by the underlying call, never the newElement instance itself.
        /// </summary>
        public DNHtmlElement AppendChild(DNHtmlElement newElement)
        {
            return new DNHtmlElement(_element.AppendChild(newElement.Value));
        }
        public void Focus()
        {
            _element.Focus();
        }
        public string GetAttribute(string attributeName)
        {
            return _element.GetAttribute(attributeName);
        }
        public DNHtmlElementCollection GetElementsByTagName(string tagName)
        {
            return new DNHtmlElementCollection(_element.GetElementsByTagName(tagName));
        }
        /// <summary>
        /// An extension converts the orientation enum to WinForms HtmlElementInsertionOrientation,
        /// and the returned node gets its own new wrapper.
        /// </summary>
        public DNHtmlElement InsertAdjacentElement(DNEnumHtmlElementInsertionOrientation orient, DNHtmlElement newElement)
        {
            return new DNHtmlElement(_element.InsertAdjacentElement(orient.ToHtmlElementInsertionOrientation(), newElement.Value));
        }
        /// <summary>
        /// Returns the raw, unwrapped result of the named DOM method; the overload further down
        /// also passes arguments, as an object array.
        /// </summary>
        public object InvokeMember(string methodName)
        {
            return _element.InvokeMember(methodName);
        }
        public void RemoveFocus()
        {
            _element.RemoveFocus();
        }
        public void ScrollIntoView(bool alignWithTop)
        {
            _element.ScrollIntoView(alignWithTop);
        }
        public void SetAttribute(string attributeName, string value)
        {
            _element.SetAttribute(attributeName, value);
        }
        public object InvokeMember(string methodName, object[] parameter)
        {
            return _element.InvokeMember(methodName, parameter);
        }
        public override string ToString()
        {
            return _element.ToString();
        }
        public DNHtmlElementCollection GetAll()
        {
            return new DNHtmlElementCollection(_element.All);
        }
        public DNHtmlElementCollection GetChildren()
        {
            return new DNHtmlElementCollection(_element.Children);
        }
        public bool GetCanHaveChildren()
        {
            return _element.CanHaveChildren;
        }
        public bool GetEnabled()
        {
            return _element.Enabled;
        }
        public void SetEnabled(bool obj)
        {
            _element.Enabled = obj;
        }

        /// <summary>
        /// If the underlying property is null, the result is still a non-null wrapper around null,
        /// and its later calls throw. The same holds for GetNextSibling and GetOffsetParent.
        /// </summary>
        public DNHtmlElement GetFirstChild()
        {
            return new DNHtmlElement(_element.FirstChild);
        }
        public string GetId()
        {
            return _element.Id;
        }
        public void SetId(string obj)
        {
            _element.Id = obj;
        }
        public string GetInnerHtml()
        {
            return _element.InnerHtml;
        }
        public void SetInnerHtml(string obj)
        {
            _element.InnerHtml = obj;
        }
        public string GetInnerText()
        {
            return _element.InnerText;
        }
        public void SetInnerText(string obj)
        {
            _element.InnerText = obj;
        }
        public DNHtmlElement GetNextSibling()
        {
            return new DNHtmlElement(_element.NextSibling);
        }
        /// <summary>
        /// Rectangle is a struct, so the returned object is a snapshot, and editing it does not
        /// move the element.
        /// </summary>
        public DNRectangle GetOffsetRectangle()
        {
            return _element.OffsetRectangle.ToDNRectangle();
        }
        public DNHtmlElement GetOffsetParent()
        {
            return new DNHtmlElement(_element.OffsetParent);
        }
        public string GetOuterHtml()
        {
            return _element.OuterHtml;
        }
        public void SetOuterHtml(string obj)
        {
            _element.OuterHtml = obj;
        }
        public string GetOuterText()
        {
            return _element.OuterText;
        }
        public void SetOuterText(string obj)
        {
            _element.OuterText = obj;
        }
        public DNRectangle GetScrollRectangle()
        {
            return _element.ScrollRectangle.ToDNRectangle();
        }
        public int GetScrollLeft()
        {
            return _element.ScrollLeft;
        }
        public void SetScrollLeft(int obj)
        {
            _element.ScrollLeft = obj;
        }
        public int GetScrollTop()
        {
            return _element.ScrollTop;
        }
        public void SetScrollTop(int obj)
        {
            _element.ScrollTop = obj;
        }
        public string GetStyle()
        {
            return _element.Style;
        }
        public void SetStyle(string obj)
        {
            _element.Style = obj;
        }
        public string GetTagName()
        {
            return _element.TagName;
        }
    }

    /// <summary>
    /// Null handling differs by method: GetCount and GetElementsByName accept a null collection,
    /// while ToString, GetItem and GetItemById throw NullReferenceException.
    /// </summary>
    public class DNHtmlElementCollection
    {
        private HtmlElementCollection _collection = null;
        public DNHtmlElementCollection()
        {
        }
        internal DNHtmlElementCollection(HtmlElementCollection collection)
        {
            _collection = collection;
        }

        /// <summary>
        /// A null collection passes through into a new wrapper. For example, calling
        /// GetElementsByName on an empty wrapper and then GetCount gives 0 instead of throwing.
        /// </summary>
        public DNHtmlElementCollection GetElementsByName(string name)
        {
            return new DNHtmlElementCollection(_collection?.GetElementsByName(name));
        }
        public override string ToString()
        {
            return _collection.ToString();
        }
        /// <summary>
        /// Wraps whatever the indexer returns, with no range or existence check of its own;
        /// GetItemById does the same.
        /// </summary>
        public DNHtmlElement GetItem(int index)
        {
            return new DNHtmlElement(_collection[index]);
        }
        public DNHtmlElement GetItemById(string elementId)
        {
            return new DNHtmlElement(_collection[elementId]);
        }
        /// <summary>
        /// Returns 0 when no collection is held, as after the public constructor.
        /// </summary>
        public int GetCount()
        {
            return _collection?.Count??0;
        }
    }
}
