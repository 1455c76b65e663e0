// Stand-in for the browser engine behind the WebBrowser control, which Mono lacks here: Mono's
// System.Windows.Forms loads the assembly mono-webkit (type Mono.WebKit.WebBrowser) when
// MONO_BROWSER_ENGINE=webkit. It draws nothing. It keeps the HTML that it is given, raises
// LoadFinished, and reads elements out of that HTML: the forms and their inner HTML, elements by
// tag name, their attributes and text, and changes to them as a user's ticks and typing make
// them. Every other member throws NotSupportedException.
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser
    {
        private Document document;

        public WebBrowser()
        {
            document = new Document(this);
        }

        public event LoadFinishedEventHandler LoadFinished;

        /// <summary>
        /// This stub does nothing with the window handle and only reports success, whereas a real
        /// engine attaches to that window and draws the page in it.
        /// </summary>
        public bool Load(IntPtr handle, int width, int height) { return true; }
        public bool Initialized { get { return true; } }
        public IDocument Document { get { return document; } }
        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }

        public void Render(byte[] data)
        {
            Render(System.Text.Encoding.UTF8.GetString(data));
        }

        public void Render(string html)
        {
            document.Html = html;
            // A real engine loads a page asynchronously and raises this event once loading is
            // done. Here the event runs at once, on the caller's thread, before Render returns,
            // and always with about:blank as the address.
            if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs("about:blank"));
        }

        public void Render(string html, string uri, string contentType)
        {
            Render(html);
        }

        IWindow IWebBrowser.Window { get { throw new NotSupportedException(); } }
        bool IWebBrowser.Offline { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        INavigation IWebBrowser.Navigation { get { throw new NotSupportedException(); } }
        void IWebBrowser.ExecuteScript(string script) { throw new NotSupportedException(); }
        /// <summary>
        /// Handlers added to these events are dropped, so none of these events is ever raised,
        /// unlike a real engine, which raises them on user input and page loading.
        /// </summary>
        event NodeEventHandler IWebBrowser.KeyDown { add { } remove { } }
        event NodeEventHandler IWebBrowser.KeyPress { add { } remove { } }
        event NodeEventHandler IWebBrowser.KeyUp { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseClick { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseDoubleClick { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseDown { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseEnter { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseLeave { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseMove { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseUp { add { } remove { } }
        event EventHandler IWebBrowser.Focus { add { } remove { } }
        event CreateNewWindowEventHandler IWebBrowser.CreateNewWindow { add { } remove { } }
        event AlertEventHandler IWebBrowser.Alert { add { } remove { } }
        event LoadStartedEventHandler IWebBrowser.LoadStarted { add { } remove { } }
        event LoadCommitedEventHandler IWebBrowser.LoadCommited { add { } remove { } }
        event ProgressChangedEventHandler IWebBrowser.ProgressChanged { add { } remove { } }
        event StatusChangedEventHandler IWebBrowser.StatusChanged { add { } remove { } }
        event SecurityChangedEventHandler IWebBrowser.SecurityChanged { add { } remove { } }
        event ContextMenuEventHandler IWebBrowser.ContextMenuShown { add { } remove { } }
        event NavigationRequestedEventHandler IWebBrowser.NavigationRequested { add { } remove { } }
    }

    /// <summary>
    /// The page: the HTML last rendered. The root element stands for the whole text.
    /// </summary>
    public class Document : Node, IDocument
    {
        internal WebBrowser browser;
        internal string Html = "";

        public Document(WebBrowser browser)
        {
            this.browser = browser;
        }

        /// <summary>
        /// The stub returns a new root element on each call. Its inner and outer HTML are the whole
        /// page text, whereas a browser's html element excludes the text outside it and has no html
        /// tags in its inner HTML.
        /// </summary>
        public IElement DocumentElement { get { return new Element(this, "html", -1); } }
        public IElementCollection Forms { get { return GetElementsByTagName("form"); } }

        public IElementCollection GetElementsByTagName(string tagName)
        {
            ElementCollection list = new ElementCollection();
            // The stub finds elements by matching start tags in the raw text. A tag written inside
            // a comment, script or attribute value counts as an element here, though a browser's
            // parser would not make it one.
            int count = Element.StartTag(tagName).Matches(Html).Count;
            for (int i = 0; i < count; i++) list.Add(new Element(this, tagName, i));
            return list;
        }

        IElement IDocument.Active { get { throw new NotSupportedException(); } }
        string IDocument.ActiveLinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IElementCollection IDocument.Anchors { get { throw new NotSupportedException(); } }
        IElementCollection IDocument.Applets { get { throw new NotSupportedException(); } }
        string IDocument.Background { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        string IDocument.BackColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IElement IDocument.Body { get { throw new NotSupportedException(); } }
        string IDocument.Charset { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        string IDocument.Cookie { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IDocumentType IDocument.DocType { get { throw new NotSupportedException(); } }
        string IDocument.Domain { get { throw new NotSupportedException(); } }
        string IDocument.ForeColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IElementCollection IDocument.Images { get { throw new NotSupportedException(); } }
        IDOMImplementation IDocument.Implementation { get { throw new NotSupportedException(); } }
        string IDocument.LinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IElementCollection IDocument.Links { get { throw new NotSupportedException(); } }
        IStylesheetList IDocument.Stylesheets { get { throw new NotSupportedException(); } }
        string IDocument.Title { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        string IDocument.Url { get { throw new NotSupportedException(); } }
        string IDocument.VisitedLinkColor { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IWindow IDocument.Window { get { throw new NotSupportedException(); } }
        IAttribute IDocument.CreateAttribute(string name) { throw new NotSupportedException(); }
        IElement IDocument.CreateElement(string tagName) { throw new NotSupportedException(); }
        IElement IDocument.GetElementById(string id) { throw new NotSupportedException(); }
        IElement IDocument.GetElement(int x, int y) { throw new NotSupportedException(); }
        void IDocument.Write(string text) { throw new NotSupportedException(); }
        string IDocument.InvokeScript(string script) { throw new NotSupportedException(); }
        event EventHandler IDocument.LoadStopped { add { } remove { } }
    }

    /// <summary>
    /// The index-th element of a tag in the page, found again in the HTML at each use, so that
    /// it follows the changes made to the page. Index -1 is the root: the whole page.
    /// </summary>
    public class Element : Node, IElement
    {
        // Written bare, in capitals, after the type attribute, as Internet Explorer writes them.
        private static readonly string[] bareAttributes = { "checked", "selected", "disabled" };

        private Document document;
        private string tag;
        private int index;

        public Element(Document document, string tag, int index)
        {
            this.document = document;
            this.tag = tag;
            this.index = index;
        }

        internal static Regex StartTag(string tag)
        {
            return new Regex("<" + Regex.Escape(tag) + @"(?=[\s>])[^>]*>", RegexOptions.IgnoreCase);
        }

        private static Regex Attribute(string name)
        {
            return new Regex(@"\s" + Regex.Escape(name) + @"(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]*)))?(?=[\s>])", RegexOptions.IgnoreCase);
        }

        private Match Start()
        {
            // The stub identifies an element only by its position among same-named start tags in
            // the current text. An edit that adds or removes an earlier such tag makes this object
            // refer to a neighbouring element, whereas a DOM element keeps its identity across
            // edits.
            return StartTag(tag).Matches(document.Html)[index];
        }

        // The element's closing tag; a tag with none (such as input) ends with its start tag.
        private Match End(Match start)
        {
            return new Regex("</" + Regex.Escape(tag) + @"\s*>", RegexOptions.IgnoreCase).Match(document.Html, start.Index + start.Length);
        }

        private void Replace(int from, int to, string text)
        {
            document.Html = document.Html.Substring(0, from) + text + document.Html.Substring(to);
        }

        public string TagName { get { return tag.ToUpperInvariant(); } }

        public string InnerHTML
        {
            get
            {
                if (index < 0) return document.Html;
                Match start = Start();
                Match end = End(start);
                int from = start.Index + start.Length;
                return end.Success ? document.Html.Substring(from, end.Index - from) : "";
            }
            set
            {
                if (index < 0) { document.browser.Render(value); return; }
                Match start = Start();
                Match end = End(start);
                Replace(start.Index + start.Length, end.Success ? end.Index : start.Index + start.Length, value);
            }
        }

        public string OuterHTML
        {
            get
            {
                if (index < 0) return document.Html;
                Match start = Start();
                Match end = End(start);
                return document.Html.Substring(start.Index, (end.Success ? end.Index + end.Length : start.Index + start.Length) - start.Index);
            }
            set
            {
                if (index < 0) { document.browser.Render(value); return; }
                Match start = Start();
                Match end = End(start);
                Replace(start.Index, end.Success ? end.Index + end.Length : start.Index + start.Length, value);
            }
        }

        public string InnerText
        {
            // The stub removes tags and decodes only &lt;, &gt; and &amp;. A browser decodes every
            // character entity, so text with other entities comes out differently here.
            get { return Regex.Replace(InnerHTML, "<[^>]*>", "").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&"); }
            set { InnerHTML = value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"); }
        }

        public bool HasAttribute(string name)
        {
            return Attribute(name).IsMatch(Start().Value);
        }

        public string GetAttribute(string name)
        {
            Match m = Attribute(name).Match(Start().Value);
            if (!m.Success) return "";
            return m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value;
        }

        /// <summary>
        /// Sets an attribute in the element's start tag. An attribute such as checked is written
        /// bare, or taken away when the value is empty or "false".
        /// </summary>
        public void SetAttribute(string name, string value)
        {
            Match start = Start();
            string startTag = Attribute(name).Replace(start.Value, "");
            if (Array.IndexOf(bareAttributes, name.ToLowerInvariant()) >= 0)
            {
                if (value != null && value != "" && value.ToLowerInvariant() != "false")
                {
                    Match type = Attribute("type").Match(startTag);
                    int at = type.Success ? type.Index + type.Length : tag.Length + 1;
                    startTag = startTag.Insert(at, " " + name.ToUpperInvariant());
                }
            }
            else
            {
                startTag = startTag.Insert(startTag.Length - 1, " " + name + "=\"" + value + "\"");
            }
            Replace(start.Index, start.Index + start.Length, startTag);
        }

        IElementCollection IElement.All { get { throw new NotSupportedException(); } }
        IElementCollection IElement.Children { get { throw new NotSupportedException(); } }
        int IElement.ClientWidth { get { throw new NotSupportedException(); } }
        int IElement.ClientHeight { get { throw new NotSupportedException(); } }
        int IElement.ScrollHeight { get { throw new NotSupportedException(); } }
        int IElement.ScrollWidth { get { throw new NotSupportedException(); } }
        int IElement.ScrollLeft { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        int IElement.ScrollTop { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        int IElement.OffsetHeight { get { throw new NotSupportedException(); } }
        int IElement.OffsetWidth { get { throw new NotSupportedException(); } }
        int IElement.OffsetLeft { get { throw new NotSupportedException(); } }
        int IElement.OffsetTop { get { throw new NotSupportedException(); } }
        IElement IElement.OffsetParent { get { throw new NotSupportedException(); } }
        string IElement.OuterText { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        string IElement.Style { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        int IElement.TabIndex { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        bool IElement.Disabled { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        Stream IElement.ContentStream { get { throw new NotSupportedException(); } }
        IElement IElement.AppendChild(IElement child) { throw new NotSupportedException(); }
        void IElement.Blur() { throw new NotSupportedException(); }
        void IElement.Focus() { throw new NotSupportedException(); }
        IElementCollection IElement.GetElementsByTagName(string id) { throw new NotSupportedException(); }
        void IElement.ScrollIntoView(bool alignWithTop) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// The node members that no caller here uses.
    /// </summary>
    public abstract class Node : INode
    {
        IAttributeCollection INode.Attributes { get { throw new NotSupportedException(); } }
        INodeList INode.ChildNodes { get { throw new NotSupportedException(); } }
        INode INode.FirstChild { get { throw new NotSupportedException(); } }
        INode INode.LastChild { get { throw new NotSupportedException(); } }
        string INode.LocalName { get { throw new NotSupportedException(); } }
        INode INode.Next { get { throw new NotSupportedException(); } }
        IDocument INode.Owner { get { throw new NotSupportedException(); } }
        INode INode.Parent { get { throw new NotSupportedException(); } }
        INode INode.Previous { get { throw new NotSupportedException(); } }
        NodeType INode.Type { get { throw new NotSupportedException(); } }
        string INode.Value { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        IntPtr INode.AccessibleObject { get { throw new NotSupportedException(); } }
        INode INode.InsertBefore(INode newChild, INode refChild) { throw new NotSupportedException(); }
        INode INode.ReplaceChild(INode newChild, INode oldChild) { throw new NotSupportedException(); }
        INode INode.RemoveChild(INode child) { throw new NotSupportedException(); }
        INode INode.AppendChild(INode child) { throw new NotSupportedException(); }
        void INode.FireEvent(string eventName) { throw new NotSupportedException(); }
        void INode.AttachEventHandler(string eventName, EventHandler handler) { throw new NotSupportedException(); }
        void INode.DetachEventHandler(string eventName, EventHandler handler) { throw new NotSupportedException(); }
        void INode.AttachEventHandler(string eventName, Delegate handler) { throw new NotSupportedException(); }
        void INode.DetachEventHandler(string eventName, Delegate handler) { throw new NotSupportedException(); }
        event NodeEventHandler INode.Click { add { } remove { } }
        event NodeEventHandler INode.DoubleClick { add { } remove { } }
        event NodeEventHandler INode.KeyDown { add { } remove { } }
        event NodeEventHandler INode.KeyPress { add { } remove { } }
        event NodeEventHandler INode.KeyUp { add { } remove { } }
        event NodeEventHandler INode.MouseDown { add { } remove { } }
        event NodeEventHandler INode.MouseEnter { add { } remove { } }
        event NodeEventHandler INode.MouseLeave { add { } remove { } }
        event NodeEventHandler INode.MouseMove { add { } remove { } }
        event NodeEventHandler INode.MouseOver { add { } remove { } }
        event NodeEventHandler INode.MouseUp { add { } remove { } }
        event NodeEventHandler INode.OnFocus { add { } remove { } }
        event NodeEventHandler INode.OnBlur { add { } remove { } }
    }

    public class ElementCollection : ArrayList, IElementCollection
    {
        IElement IElementCollection.this[int index] { get { return (IElement)this[index]; } set { this[index] = value; } }
        INode INodeList.this[int index] { get { return (INode)this[index]; } set { this[index] = value; } }
    }
}
