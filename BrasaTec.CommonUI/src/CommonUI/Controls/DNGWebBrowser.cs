/*
 * Wraps a WinForms WebBrowser in a UserControl and re-exposes its members as flat Control*,
 * HtmlDocument* and InvokeScript* methods that trade in DN* wrapper types and DNEnum* values
 * instead of framework types. Events flow one way: the inner browser raises an event, a private
 * On* relay wraps the args in DNEventArgs and raises the matching public Event* event, but only
 * after the matching EnableEventHandler* method or SetEventHandlers has attached that relay.
 * ClearEventHandlers reverses this, and the finalizer calls it. Document methods tolerate a
 * missing document by returning null, false or 0, or by doing nothing.
 */
#pragma warning disable S1439 // "using" should be used instead of calling "Dispose"

using System;
using System.Drawing;
using BrasaTec.CommonUI;
using System.Windows.Forms;
using static BrasaTec.CommonUI.Controls.Extensions;

namespace BrasaTec.CommonUI.Controls;

/// <summary>
/// Hosts exactly one WebBrowser, created in InitializeComponent and never replaced, so every member
/// below dereferences _control without a null check; only the document it shows may be absent.
/// </summary>
public class DNGWebBrowser : UserControl
{
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// One flag per relayed event, true while the matching On* handler is attached to _control; the
    /// Enable methods set it and ClearEventHandlers resets all fifteen to false, which keeps each
    /// relay subscribed at most once.
    /// </summary>
    bool _eventHandlersCanGoBackChangedSet;
    bool _eventHandlersCanGoForwardChangedSet;
    bool _eventHandlersDocumentCompletedSet;
    bool _eventHandlersDocumentTitleChangedSet;
    bool _eventHandlersEncryptionLevelChangedSet;
    bool _eventHandlersFileDownloadSet;
    bool _eventHandlersNavigatedSet;
    bool _eventHandlersNavigatingSet;
    bool _eventHandlersNewWindowSet;
    bool _eventHandlersProgressChangedSet;
    bool _eventHandlersStatusTextChangedSet;
    bool _eventHandlersGotFocusSet;
    bool _eventHandlersLostFocusSet;
    bool _eventHandlersMoveSet;
    bool _eventHandlersResizeSet;

    /// <summary>
    /// The hosted browser, docked to Fill so it always covers this control's client area; the
    /// Control* methods are thin pass-throughs to it.
    /// </summary>
    private WebBrowser _control;

    public DNGWebBrowser()
      : base()
    {
        // Builds _control before anything else can touch it; no events are relayed yet, so callers
        // must call SetEventHandlers or single Enable methods before any Event* event can fire.
        InitializeComponent();
    }

    /// <summary>
    /// Runs ClearEventHandlers at finalization, unsubscribing the relays from _control and nulling
    /// every public Event* event.
    /// </summary>
    ~DNGWebBrowser()
    {
        // Any exception is swallowed, because an exception escaping a finalizer would end the
        // process.
        try
        {
            ClearEventHandlers();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Attaches all fifteen relays in one call; each Enable method checks its own flag, so calling
    /// SetEventHandlers again, or after some single Enable calls, adds no duplicate subscriptions.
    /// </summary>
    public void SetEventHandlers()
    {
        EnableEventHandlerCanGoBackChanged();
        EnableEventHandlerCanGoForwardChanged();
        EnableEventHandlerDocumentCompleted();
        EnableEventHandlerDocumentTitleChanged();
        EnableEventHandlerEncryptionLevelChanged();
        EnableEventHandlerFileDownload();
        EnableEventHandlerNavigated();
        EnableEventHandlerNavigating();
        EnableEventHandlerNewWindow();
        EnableEventHandlerProgressChanged();
        EnableEventHandlerStatusTextChanged();
        EnableEventHandlerGotFocus();
        EnableEventHandlerLostFocus();
        EnableEventHandlerMove();
        EnableEventHandlerResize();
    }

    /// <summary>
    /// Pattern shared by every Enable method: the first call subscribes and raises the flag, later
    /// calls see the flag and skip, so two calls still mean one OnCanGoBackChanged run per change
    /// instead of two.
    /// </summary>
    public void EnableEventHandlerCanGoBackChanged()
    {
        if (!_eventHandlersCanGoBackChangedSet)
            _control.CanGoBackChanged += OnCanGoBackChanged;
        // Set outside the if; on a repeat call the flag is already true, so assigning it again
        // changes nothing.
        _eventHandlersCanGoBackChangedSet = true;
    }

    /// <summary>
    /// Relays CanGoForwardChanged; after ClearEventHandlers resets the flag, this can subscribe
    /// again.
    /// </summary>
    public void EnableEventHandlerCanGoForwardChanged()
    {
        if (!_eventHandlersCanGoForwardChangedSet)
            _control.CanGoForwardChanged += OnCanGoForwardChanged;
        _eventHandlersCanGoForwardChangedSet = true;
    }

    /// <summary>
    /// Relays DocumentCompleted, which carries WebBrowserDocumentCompletedEventArgs rather than
    /// plain EventArgs.
    /// </summary>
    public void EnableEventHandlerDocumentCompleted()
    {
        if (!_eventHandlersDocumentCompletedSet)
            _control.DocumentCompleted += OnDocumentCompleted;
        _eventHandlersDocumentCompletedSet = true;
    }

    public void EnableEventHandlerDocumentTitleChanged()
    {
        if (!_eventHandlersDocumentTitleChangedSet)
            _control.DocumentTitleChanged += OnDocumentTitleChanged;
        _eventHandlersDocumentTitleChangedSet = true;
    }

    /// <summary>
    /// Relays EncryptionLevelChanged; the current level can then be read with
    /// ControlGetEncryptionLevel.
    /// </summary>
    public void EnableEventHandlerEncryptionLevelChanged()
    {
        if (!_eventHandlersEncryptionLevelChangedSet)
            _control.EncryptionLevelChanged += OnEncryptionLevelChanged;
        _eventHandlersEncryptionLevelChangedSet = true;
    }

    /// <summary>
    /// Relays FileDownload, which arrives with plain EventArgs.
    /// </summary>
    public void EnableEventHandlerFileDownload()
    {
        if (!_eventHandlersFileDownloadSet)
            _control.FileDownload += OnFileDownload;
        _eventHandlersFileDownloadSet = true;
    }

    /// <summary>
    /// The browser raises Navigating before a navigation and Navigated after it, so enabling both
    /// gives subscribers the start and the end as two separate events.
    /// </summary>
    public void EnableEventHandlerNavigated()
    {
        if (!_eventHandlersNavigatedSet)
            _control.Navigated += OnNavigated;
        _eventHandlersNavigatedSet = true;
    }

    public void EnableEventHandlerNavigating()
    {
        if (!_eventHandlersNavigatingSet)
            _control.Navigating += OnNavigating;
        _eventHandlersNavigatingSet = true;
    }

    /// <summary>
    /// Relays NewWindow, whose CancelEventArgs is handed on inside DNEventArgs.
    /// </summary>
    public void EnableEventHandlerNewWindow()
    {
        if (!_eventHandlersNewWindowSet)
            _control.NewWindow += OnNewWindow;
        _eventHandlersNewWindowSet = true;
    }

    /// <summary>
    /// Relays ProgressChanged; its WebBrowserProgressChangedEventArgs go into DNEventArgs.
    /// </summary>
    public void EnableEventHandlerProgressChanged()
    {
        if (!_eventHandlersProgressChangedSet)
            _control.ProgressChanged += OnProgressChanged;
        _eventHandlersProgressChangedSet = true;
    }

    /// <summary>
    /// Relays StatusTextChanged; the args are plain EventArgs, so the new text is read with
    /// ControlGetStatusText.
    /// </summary>
    public void EnableEventHandlerStatusTextChanged()
    {
        if (!_eventHandlersStatusTextChangedSet)
            _control.StatusTextChanged += OnStatusTextChanged;
        _eventHandlersStatusTextChangedSet = true;
    }

    /// <summary>
    /// GotFocus here is the inner browser's event, not this UserControl's, so focus landing on the
    /// wrapper itself does not raise EventGotFocus.
    /// </summary>
    public void EnableEventHandlerGotFocus()
    {
        if (!_eventHandlersGotFocusSet)
            _control.GotFocus += OnGotFocus;
        _eventHandlersGotFocusSet = true;
    }

    /// <summary>
    /// Relays the inner browser's LostFocus, the counterpart of EnableEventHandlerGotFocus.
    /// </summary>
    public void EnableEventHandlerLostFocus()
    {
        if (!_eventHandlersLostFocusSet)
            _control.LostFocus += OnLostFocus;
        _eventHandlersLostFocusSet = true;
    }

    /// <summary>
    /// Move and Resize also come from the docked inner browser, so they report changes to its
    /// bounds inside this control, not this control's position on its form.
    /// </summary>
    public void EnableEventHandlerMove()
    {
        if (!_eventHandlersMoveSet)
            _control.Move += OnMove;
        _eventHandlersMoveSet = true;
    }

    /// <summary>
    /// Last of the fifteen; SetEventHandlers calls the Enable methods in the order they appear
    /// here.
    /// </summary>
    public void EnableEventHandlerResize()
    {
        if (!_eventHandlersResizeSet)
            _control.Resize += OnResize;
        _eventHandlersResizeSet = true;
    }

    /// <summary>
    /// Undoes every Enable call and, unlike the Enable methods, also removes all outside
    /// subscribers; afterwards SetEventHandlers reattaches the relays, but Event* events reach
    /// nobody until callers subscribe again. The External* events are not touched here.
    /// </summary>
    public void ClearEventHandlers()
    {
        // Each removal runs without checking the flag, since removing a handler that was never
        // added has no effect.
        _control.CanGoBackChanged -= OnCanGoBackChanged;
        _eventHandlersCanGoBackChangedSet = false;
        _control.CanGoForwardChanged -= OnCanGoForwardChanged;
        _eventHandlersCanGoForwardChangedSet = false;
        _control.DocumentCompleted -= OnDocumentCompleted;
        _eventHandlersDocumentCompletedSet = false;
        _control.DocumentTitleChanged -= OnDocumentTitleChanged;
        _eventHandlersDocumentTitleChangedSet = false;
        _control.EncryptionLevelChanged -= OnEncryptionLevelChanged;
        _eventHandlersEncryptionLevelChangedSet = false;
        _control.FileDownload -= OnFileDownload;
        _eventHandlersFileDownloadSet = false;
        _control.Navigated -= OnNavigated;
        _eventHandlersNavigatedSet = false;
        _control.Navigating -= OnNavigating;
        _eventHandlersNavigatingSet = false;
        _control.NewWindow -= OnNewWindow;
        _eventHandlersNewWindowSet = false;
        _control.ProgressChanged -= OnProgressChanged;
        _eventHandlersProgressChangedSet = false;
        _control.StatusTextChanged -= OnStatusTextChanged;
        _eventHandlersStatusTextChangedSet = false;
        _control.GotFocus -= OnGotFocus;
        _eventHandlersGotFocusSet = false;
        _control.LostFocus -= OnLostFocus;
        _eventHandlersLostFocusSet = false;
        _control.Move -= OnMove;
        _eventHandlersMoveSet = false;
        _control.Resize -= OnResize;
        _eventHandlersResizeSet = false;
        // Assigning null from inside the class empties each event's whole invocation list, so
        // every handler outside code attached is dropped at once.
        EventCanGoBackChanged = null;
        EventCanGoForwardChanged = null;
        EventDocumentCompleted = null;
        EventDocumentTitleChanged = null;
        EventEncryptionLevelChanged = null;
        EventFileDownload = null;
        EventNavigated = null;
        EventNavigating = null;
        EventNewWindow = null;
        EventProgressChanged = null;
        EventStatusTextChanged = null;
        EventGotFocus = null;
        EventLostFocus = null;
        EventMove = null;
        EventResize = null;
    }

    /// <summary>
    /// Public side of the relays; each stays silent until its Enable method has attached the On*
    /// handler, even if callers have subscribed.
    /// </summary>
    public event DNEventHandler EventCanGoBackChanged;
    public event DNEventHandler EventCanGoForwardChanged;
    public event DNEventHandler EventDocumentCompleted;
    public event DNEventHandler EventDocumentTitleChanged;
    public event DNEventHandler EventEncryptionLevelChanged;
    public event DNEventHandler EventFileDownload;
    public event DNEventHandler EventNavigated;
    public event DNEventHandler EventNavigating;
    public event DNEventHandler EventNewWindow;
    public event DNEventHandler EventProgressChanged;
    public event DNEventHandler EventStatusTextChanged;
    public event DNEventHandler EventGotFocus;
    public event DNEventHandler EventLostFocus;
    public event DNEventHandler EventMove;
    public event DNEventHandler EventResize;

    /// <summary>
    /// Each relay passes sender through unchanged, so handlers receive the sender the inner
    /// WebBrowser supplied, not this wrapper, and the args object e itself is handed to a new
    /// DNEventArgs.
    /// </summary>
    private void OnCanGoBackChanged(object sender, EventArgs e)
    {
        // With no subscribers the relay returns without building a DNEventArgs.
        if (EventCanGoBackChanged is not null)
            EventCanGoBackChanged(sender, new DNEventArgs(e));
    }

    private void OnCanGoForwardChanged(object sender, EventArgs e)
    {
        if (EventCanGoForwardChanged is not null)
            EventCanGoForwardChanged(sender, new DNEventArgs(e));
    }

    /// <summary>
    /// Same shape as the other relays; the typed args are passed to DNEventArgs the same way as
    /// plain EventArgs elsewhere.
    /// </summary>
    private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
        if (EventDocumentCompleted is not null)
            EventDocumentCompleted(sender, new DNEventArgs(e));
    }

    /// <summary>
    /// DocumentTitleChanged carries plain EventArgs; the new title is read with
    /// ControlGetDocumentTitle.
    /// </summary>
    private void OnDocumentTitleChanged(object sender, EventArgs e)
    {
        if (EventDocumentTitleChanged is not null)
            EventDocumentTitleChanged(sender, new DNEventArgs(e));
    }

    private void OnEncryptionLevelChanged(object sender, EventArgs e)
    {
        if (EventEncryptionLevelChanged is not null)
            EventEncryptionLevelChanged(sender, new DNEventArgs(e));
    }

    private void OnFileDownload(object sender, EventArgs e)
    {
        if (EventFileDownload is not null)
            EventFileDownload(sender, new DNEventArgs(e));
    }

    private void OnNavigated(object sender, WebBrowserNavigatedEventArgs e)
    {
        if (EventNavigated is not null)
            EventNavigated(sender, new DNEventArgs(e));
    }

    /// <summary>
    /// e here is WebBrowserNavigatingEventArgs, a cancelable args type, and it is the object passed
    /// to DNEventArgs.
    /// </summary>
    private void OnNavigating(object sender, WebBrowserNavigatingEventArgs e)
    {
        if (EventNavigating is not null)
            EventNavigating(sender, new DNEventArgs(e));
    }

    /// <summary>
    /// NewWindow supplies a CancelEventArgs rather than a browser-specific args type.
    /// </summary>
    private void OnNewWindow(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (EventNewWindow is not null)
            EventNewWindow(sender, new DNEventArgs(e));
    }

    private void OnProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
    {
        if (EventProgressChanged is not null)
            EventProgressChanged(sender, new DNEventArgs(e));
    }

    private void OnStatusTextChanged(object sender, EventArgs e)
    {
        if (EventStatusTextChanged is not null)
            EventStatusTextChanged(sender, new DNEventArgs(e));
    }

    /// <summary>
    /// Focus, move and resize relays carry plain EventArgs from the inner browser.
    /// </summary>
    private void OnGotFocus(object sender, EventArgs e)
    {
        if (EventGotFocus is not null)
            EventGotFocus(sender, new DNEventArgs(e));
    }

    private void OnLostFocus(object sender, EventArgs e)
    {
        if (EventLostFocus is not null)
            EventLostFocus(sender, new DNEventArgs(e));
    }

    private void OnMove(object sender, EventArgs e)
    {
        if (EventMove is not null)
            EventMove(sender, new DNEventArgs(e));
    }

    /// <summary>
    /// Last relay; like the others it builds one DNEventArgs per raise and passes that same
    /// instance to every subscriber.
    /// </summary>
    private void OnResize(object sender, EventArgs e)
    {
        if (EventResize is not null)
            EventResize(sender, new DNEventArgs(e));
    }

    /// <summary>
    /// Pass-throughs: each member calls the same-named WebBrowser or Control member on _control,
    /// unwrapping DN* arguments through their Uri, Color, Font, Point or Image property and
    /// converting enums with the Extensions methods.
    /// </summary>
    public void ControlRefresh() => _control.Refresh();
    /// <summary>
    /// Returns the browser's own result, false when there is no page to go back to.
    /// </summary>
    public bool ControlGoBack() => _control.GoBack();
    public bool ControlGoForward() => _control.GoForward();
    public void ControlGoHome() => _control.GoHome();
    public void ControlGoSearch() => _control.GoSearch();
    /// <summary>
    /// The DNUri overloads read url.Uri first, so a null DNUri throws NullReferenceException here
    /// instead of reaching the browser; the string overloads pass the text straight through.
    /// </summary>
    public void ControlNavigate(DNUri url) => _control.Navigate(url.Uri);
    public void ControlNavigate(string urlString) => _control.Navigate(urlString);
    public void ControlNavigate(DNUri url, string targetFrameName) => _control.Navigate(url.Uri, targetFrameName);
    public void ControlNavigate(string urlString, string targetFrameName) => _control.Navigate(urlString, targetFrameName);
    public void ControlNavigate(DNUri url, bool newWindow) => _control.Navigate(url.Uri, newWindow);
    public void ControlNavigate(string urlString, bool newWindow) => _control.Navigate(urlString, newWindow);
    /// <summary>
    /// These two overloads are the only ones that send a request body and extra headers.
    /// </summary>
    public void ControlNavigate(DNUri url, string targetFrameName, byte[] postData, string additionalHeaders) => _control.Navigate(url.Uri, targetFrameName, postData, additionalHeaders);
    public void ControlNavigate(string urlString, string targetFrameName, byte[] postData, string additionalHeaders) => _control.Navigate(urlString, targetFrameName, postData, additionalHeaders);
    /// <summary>
    /// Print, the Show*Dialog methods and Stop go straight to the browser with no document check
    /// here.
    /// </summary>
    public void ControlPrint() => _control.Print();
    /// <summary>
    /// The option is converted by ToWebBrowserRefreshOption before the call.
    /// </summary>
    public void ControlRefresh(DNEnumWebBrowserRefreshOption opt) => _control.Refresh(opt.ToWebBrowserRefreshOption());
    public void ControlShowPageSetupDialog() => _control.ShowPageSetupDialog();
    public void ControlShowPrintDialog() => _control.ShowPrintDialog();
    public void ControlShowPrintPreviewDialog() => _control.ShowPrintPreviewDialog();
    public void ControlShowPropertiesDialog() => _control.ShowPropertiesDialog();
    public void ControlShowSaveAsDialog() => _control.ShowSaveAsDialog();
    public void ControlStop() => _control.Stop();
    /// <summary>
    /// Reset* calls restore default values on the inner browser only; this UserControl's own
    /// properties are untouched.
    /// </summary>
    public void ControlResetCursor() => _control.ResetCursor();
    public void ControlResetFont() => _control.ResetFont();
    public void ControlResetRightToLeft() => _control.ResetRightToLeft();
    public void ControlResetText() => _control.ResetText();
    /// <summary>
    /// Converts the allowed effects to DragDropEffects for the call, and converts the effect the
    /// drag ended with back to DNEnumDragDropEffects.
    /// </summary>
    public DNEnumDragDropEffects ControlDoDragDrop(object data, DNEnumDragDropEffects allowedEffects) => _control.DoDragDrop(data, allowedEffects.ToDragDropEffects()).ToDNEnumDragDropEffects();
    /// <summary>
    /// Focus and Select act on the inner browser; Focus returns its result, Select returns nothing.
    /// </summary>
    public bool ControlFocus() => _control.Focus();
    public void ControlResetBackColor() => _control.ResetBackColor();
    public void ControlResetForeColor() => _control.ResetForeColor();
    public void ControlSelect() => _control.Select();
    /// <summary>
    /// Update makes the inner browser repaint its invalidated areas; this wrapper is not repainted
    /// by it.
    /// </summary>
    public void ControlUpdate() => _control.Update();
    /// <summary>
    /// Returns the inner WebBrowser's string, not the string of this wrapper.
    /// </summary>
    public string ControlToString() => _control.ToString();

    /// <summary>
    /// Get and Set pairs below read or write one property of _control; getters of framework types
    /// convert through To* extensions, and setters unwrap the DN* value.
    /// </summary>
    public bool ControlGetAllowNavigation()
    {
        return _control.AllowNavigation;
    }
    public void ControlSetAllowNavigation(bool obj)
    {
        _control.AllowNavigation = obj;
    }

    /// <summary>
    /// AllowWebBrowserDrop and AllowDrop further down are separate browser properties, each with
    /// its own pair.
    /// </summary>
    public bool ControlGetAllowWebBrowserDrop()
    {
        return _control.AllowWebBrowserDrop;
    }
    public void ControlSetAllowWebBrowserDrop(bool obj)
    {
        _control.AllowWebBrowserDrop = obj;
    }

    public bool ControlGetScriptErrorsSuppressed()
    {
        return _control.ScriptErrorsSuppressed;
    }
    public void ControlSetScriptErrorsSuppressed(bool obj)
    {
        _control.ScriptErrorsSuppressed = obj;
    }

    public bool ControlGetWebBrowserShortcutsEnabled()
    {
        return _control.WebBrowserShortcutsEnabled;
    }
    public void ControlSetWebBrowserShortcutsEnabled(bool obj)
    {
        _control.WebBrowserShortcutsEnabled = obj;
    }

    /// <summary>
    /// CanGoBack and CanGoForward are read-only here; their changes are relayed by
    /// EventCanGoBackChanged and EventCanGoForwardChanged once enabled.
    /// </summary>
    public bool ControlGetCanGoBack()
    {
        return _control.CanGoBack;
    }

    public bool ControlGetCanGoForward()
    {
        return _control.CanGoForward;
    }

    /// <summary>
    /// Returns the raw HtmlDocument, which is null until the browser has a document; the
    /// HtmlDocument* methods below handle that case themselves.
    /// </summary>
    public HtmlDocument ControlGetDocument()
    {
        return _control.Document;
    }

    public System.IO.Stream ControlGetDocumentStream()
    {
        return _control.DocumentStream;
    }
    /// <summary>
    /// Assigning a stream here, or DocumentText below, loads new content into the browser.
    /// </summary>
    public void ControlSetDocumentStream(System.IO.Stream obj)
    {
        _control.DocumentStream = obj;
    }

    public string ControlGetDocumentText()
    {
        return _control.DocumentText;
    }
    /// <summary>
    /// ControlDisplayHtml uses this same property after resetting the page.
    /// </summary>
    public void ControlSetDocumentText(string obj)
    {
        _control.DocumentText = obj;
    }

    public string ControlGetDocumentTitle()
    {
        return _control.DocumentTitle;
    }

    public string ControlGetDocumentType()
    {
        return _control.DocumentType;
    }

    /// <summary>
    /// EncryptionLevel and ReadyState are converted to their DNEnum counterparts by extension
    /// methods.
    /// </summary>
    public DNEnumWebBrowserEncryptionLevel ControlGetEncryptionLevel()
    {
        return _control.EncryptionLevel.ToDNEnumWebBrowserEncryptionLevel();
    }

    public bool ControlGetIsBusy()
    {
        return _control.IsBusy;
    }

    public bool ControlGetIsOffline()
    {
        return _control.IsOffline;
    }

    /// <summary>
    /// Context-menu, shortcut and scroll-bar flags are forwarded without being stored in this
    /// class.
    /// </summary>
    public bool ControlGetIsWebBrowserContextMenuEnabled()
    {
        return _control.IsWebBrowserContextMenuEnabled;
    }
    public void ControlSetIsWebBrowserContextMenuEnabled(bool obj)
    {
        _control.IsWebBrowserContextMenuEnabled = obj;
    }

    /// <summary>
    /// SetupObjectForScripting overwrites whatever object is set here, and this setter overwrites
    /// what SetupObjectForScripting installed; the last call wins.
    /// </summary>
    public object ControlGetObjectForScripting()
    {
        return _control.ObjectForScripting;
    }
    public void ControlSetObjectForScripting(object obj)
    {
        _control.ObjectForScripting = obj;
    }

    public DNEnumWebBrowserReadyState ControlGetReadyState()
    {
        return _control.ReadyState.ToDNEnumWebBrowserReadyState();
    }

    public string ControlGetStatusText()
    {
        return _control.StatusText;
    }

    /// <summary>
    /// Converts the current Url through ToDNUri; the setter reads obj.Uri, so a null DNUri throws
    /// before the browser sees it.
    /// </summary>
    public DNUri ControlGetUrl()
    {
        return _control.Url.ToDNUri();
    }
    public void ControlSetUrl(DNUri obj)
    {
        _control.Url = obj.Uri;
    }

    /// <summary>
    /// Returns the browser's Version object unconverted, unlike most getters here.
    /// </summary>
    public Version ControlGetVersion()
    {
        return _control.Version;
    }

    public bool ControlGetScrollBarsEnabled()
    {
        return _control.ScrollBarsEnabled;
    }
    public void ControlSetScrollBarsEnabled(bool obj)
    {
        _control.ScrollBarsEnabled = obj;
    }

    public bool ControlGetFocused()
    {
        return _control.Focused;
    }

    public object ControlGetActiveXInstance()
    {
        return _control.ActiveXInstance;
    }

    /// <summary>
    /// Colors, font, point and image go through To* extensions when read and through the wrapper's
    /// Color, Font, Point or Image property when written.
    /// </summary>
    public DNColor ControlGetBackColor()
    {
        return _control.BackColor.ToDNColor();
    }
    public void ControlSetBackColor(DNColor obj)
    {
        _control.BackColor = obj.Color;
    }

    public DNFont ControlGetFont()
    {
        return _control.Font.ToDNFont();
    }
    public void ControlSetFont(DNFont obj)
    {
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

    public bool ControlGetAllowDrop()
    {
        return _control.AllowDrop;
    }
    public void ControlSetAllowDrop(bool obj)
    {
        _control.AllowDrop = obj;
    }

    public DNImage ControlGetBackgroundImage()
    {
        return _control.BackgroundImage.ToDNImage();
    }
    public void ControlSetBackgroundImage(DNImage obj)
    {
        _control.BackgroundImage = obj.Image;
    }

    /// <summary>
    /// Layout is converted both ways, ToDNEnumImageLayout when read and ToImageLayout when written.
    /// </summary>
    public DNEnumImageLayout ControlGetBackgroundImageLayout()
    {
        return _control.BackgroundImageLayout.ToDNEnumImageLayout();
    }
    public void ControlSetBackgroundImageLayout(DNEnumImageLayout obj)
    {
        _control.BackgroundImageLayout = obj.ToImageLayout();
    }

    public bool ControlGetEnabled()
    {
        return _control.Enabled;
    }
    public void ControlSetEnabled(bool obj)
    {
        _control.Enabled = obj;
    }

    public DNEnumRightToLeft ControlGetRightToLeft()
    {
        return _control.RightToLeft.ToDNEnumRightToLeft();
    }
    /// <summary>
    /// The RightToLeft enum is converted both ways; HtmlDocumentSetRightToLeft below is a separate
    /// bool on the document.
    /// </summary>
    public void ControlSetRightToLeft(DNEnumRightToLeft obj)
    {
        _control.RightToLeft = obj.ToRightToLeft();
    }

    /// <summary>
    /// Text, accessible and focus members below act on the inner browser, not on this UserControl's
    /// own properties of the same name.
    /// </summary>
    public string ControlGetText()
    {
        return _control.Text;
    }
    public void ControlSetText(string obj)
    {
        _control.Text = obj;
    }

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

    public DNPoint ControlGetAutoScrollOffset()
    {
        return _control.AutoScrollOffset.ToDNPoint();
    }
    public void ControlSetAutoScrollOffset(DNPoint obj)
    {
        _control.AutoScrollOffset = obj.Point;
    }

    /// <summary>
    /// CanFocus, CanSelect and ContainsFocus are read-only, so they have no setter here.
    /// </summary>
    public bool ControlGetCanFocus()
    {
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
        _control.Capture = obj;
    }

    public bool ControlGetContainsFocus()
    {
        return _control.ContainsFocus;
    }

    public bool ControlGetTabStop()
    {
        return _control.TabStop;
    }
    public void ControlSetTabStop(bool obj)
    {
        _control.TabStop = obj;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // components is disposed only on explicit disposal and only if it was created;
        // base.Dispose runs in every case and also disposes child controls, including _control.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        _control = new System.Windows.Forms.WebBrowser();
        SuspendLayout();
        //
        // _control
        //
        _control.Dock = System.Windows.Forms.DockStyle.Fill;
        _control.Location = new System.Drawing.Point(0, 0);
        _control.Name = "_control";
        _control.Size = new System.Drawing.Size(150, 150);
        _control.TabIndex = 0;
        //
        // DNGWebBrowser
        //
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(_control);
        Name = "DNGWebBrowser";
        ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Loads an HTML string in three steps: navigate to about:blank, write an empty string into the
    /// current document if one already exists, then assign DocumentText. On a browser that has
    /// never loaded anything, Document is still null, so the write is skipped and only DocumentText
    /// is set.
    /// </summary>
    public void ControlDisplayHtml(string html)
    {
        // Navigate only starts the move to a blank page; the following steps run without waiting
        // for that navigation to finish.
        _control.Navigate("about:blank");
        if (_control.Document != null)
        {
            _control.Document.Write(string.Empty);
        }
        _control.DocumentText = html;
    }

    /// <summary>
    /// True while the browser has no document, which callers can test before using the
    /// ControlDocument* methods.
    /// </summary>
    public bool ControlDocumentIsNull() => _control.Document == null;

    /// <summary>
    /// Every ControlDocument* method uses ?. on Document, so with no document it does nothing or
    /// returns null rather than throwing.
    /// </summary>
    public void ControlDocumentExecCommand(string command, bool showUI, object value)
    {
        _control.Document?.ExecCommand(command, showUI, value);
    }

    /// <summary>
    /// Focuses the document object; does nothing without a document.
    /// </summary>
    public void ControlDocumentFocus()
    {
        _control.Document?.Focus();
    }

    /// <summary>
    /// Always returns a new DNHtmlElement, even when there is no document or no element with that
    /// id; the wrapper is then constructed from null.
    /// </summary>
    public DNHtmlElement ControlDocumentGetElementById(string id)
        => new(_control.Document?.GetElementById(id));

    /// <summary>
    /// Returns null, not an empty collection, when there is no document.
    /// </summary>
    public HtmlElementCollection ControlDocumentGetElementsByTagName(string tagName)
        => _control.Document?.GetElementsByTagName(tagName);

    public HtmlElement ControlDocumentCreateElement(string elementTag)
        => _control.Document?.CreateElement(elementTag);

    /// <summary>
    /// Calls the one-argument InvokeScript; the public InvokeScript further down passes an explicit
    /// empty array instead.
    /// </summary>
    public object ControlDocumentInvokeScript(string scriptName)
        => _control.Document?.InvokeScript(scriptName);

    /// <summary>
    /// Attaches a plain EventHandler to a document event by name; ClearEventHandlers does not
    /// detach it, so ControlDocumentDetachEventHandler with the same delegate is the only way here
    /// to remove it.
    /// </summary>
    public void ControlDocumentAttachEventHandler(string eventName, EventHandler eventHandler)
    {
        _control.Document?.AttachEventHandler(eventName, eventHandler);
    }

    public void ControlDocumentDetachEventHandler(string eventName, EventHandler eventHandler)
    {
        _control.Document?.DetachEventHandler(eventName, eventHandler);
    }

    /// <summary>
    /// Writes into the current document; ControlDisplayHtml uses the same Document.Write with an
    /// empty string.
    /// </summary>
    public void ControlDocumentWrite(string text)
    {
        _control.Document?.Write(text);
    }

    /// <summary>
    /// Returns the HtmlDocument from OpenNew, or null without a document.
    /// </summary>
    public HtmlDocument ControlDocumentOpenNew(bool replaceInHistory)
        => _control.Document?.OpenNew(replaceInHistory);

    /// <summary>
    /// Passes args through as given, so any number of arguments is possible, unlike the fixed-arity
    /// wrappers below.
    /// </summary>
    public object ControlDocumentInvokeScript(string scriptName, object[] args)
        => _control.Document?.InvokeScript(scriptName, args);

    /// <summary>
    /// Returns null when there is no document, otherwise the HtmlDocument's ToString.
    /// </summary>
    public string ControlDocumentToString()
        => _control.Document?.ToString();

    // HTMLDocument Accessors
    //******************************************************************

    public DNHtmlElement HtmlDocumentGetActiveElement()
    {
        // Like ControlDocumentGetElementById, always returns a new wrapper, constructed from null
        // when there is no document or no active element.
        return new DNHtmlElement(_control.Document?.ActiveElement);
    }

    public DNHtmlElement HtmlDocumentGetBody()
    {
        return new DNHtmlElement(_control.Document?.Body);
    }

    /// <summary>
    /// Getters in this group return null without a document; setters check for it and silently do
    /// nothing.
    /// </summary>
    public string HtmlDocumentGetDomain()
    {
        return _control.Document?.Domain;
    }
    public void HtmlDocumentSetDomain(string obj)
    {
        if (_control.Document is not null)
            _control.Document.Domain = obj;
    }

    public string HtmlDocumentGetTitle()
    {
        return _control.Document?.Title;
    }
    public void HtmlDocumentSetTitle(string obj)
    {
        if (_control.Document is not null)
            _control.Document.Title = obj;
    }

    public DNUri HtmlDocumentGetUrl()
    {
        // ?. short-circuits the whole chain, so without a document ToDNUri is never called and the
        // result is null.
        return _control.Document?.Url.ToDNUri();
    }

    public DNColor HtmlDocumentGetBackColor()
    {
        // Color getters yield null without a document because ?. stops before ToDNColor runs.
        return _control.Document?.BackColor.ToDNColor();
    }
    public void HtmlDocumentSetBackColor(DNColor obj)
    {
        // obj.Color is read only when a document exists, so a null obj with no document passes
        // silently.
        if (_control.Document is not null)
            _control.Document.BackColor = obj.Color;
    }

    public DNColor HtmlDocumentGetForeColor()
    {
        return _control.Document?.ForeColor.ToDNColor();
    }
    public void HtmlDocumentSetForeColor(DNColor obj)
    {
        if (_control.Document is not null)
            _control.Document.ForeColor = obj.Color;
    }

    public DNColor HtmlDocumentGetLinkColor()
    {
        return _control.Document?.LinkColor.ToDNColor();
    }
    public void HtmlDocumentSetLinkColor(DNColor obj)
    {
        if (_control.Document is not null)
            _control.Document.LinkColor = obj.Color;
    }

    public DNColor HtmlDocumentGetActiveLinkColor()
    {
        return _control.Document?.ActiveLinkColor.ToDNColor();
    }
    public void HtmlDocumentSetActiveLinkColor(DNColor obj)
    {
        if (_control.Document is not null)
            _control.Document.ActiveLinkColor = obj.Color;
    }

    public DNColor HtmlDocumentGetVisitedLinkColor()
    {
        return _control.Document?.VisitedLinkColor.ToDNColor();
    }
    public void HtmlDocumentSetVisitedLinkColor(DNColor obj)
    {
        if (_control.Document is not null)
            _control.Document.VisitedLinkColor = obj.Color;
    }

    public bool HtmlDocumentGetFocused()
    {
        // bool getters cannot return null, so a missing document reads as false.
        return _control.Document is not null && _control.Document.Focused;
    }

    public object HtmlDocumentGetDomDocument()
    {
        // Returns the underlying DOM object untyped, or null without a document.
        return _control.Document?.DomDocument;
    }

    public string HtmlDocumentGetCookie()
    {
        return _control.Document?.Cookie;
    }
    /// <summary>
    /// Setting Cookie writes through the current document; without one the value is discarded.
    /// </summary>
    public void HtmlDocumentSetCookie(string obj)
    {
        if (_control.Document is not null)
            _control.Document.Cookie = obj;
    }

    public bool HtmlDocumentGetRightToLeft()
    {
        return _control.Document is not null && _control.Document.RightToLeft;
    }
    public void HtmlDocumentSetRightToLeft(bool obj)
    {
        if (_control.Document is not null)
            _control.Document.RightToLeft = obj;
    }

    /// <summary>
    /// Encoding is settable; DefaultEncoding below is read-only.
    /// </summary>
    public string HtmlDocumentGetEncoding()
    {
        return _control.Document?.Encoding;
    }
    public void HtmlDocumentSetEncoding(string obj)
    {
        if (_control.Document is not null)
            _control.Document.Encoding = obj;
    }

    public string HtmlDocumentGetDefaultEncoding()
    {
        return _control.Document?.DefaultEncoding;
    }

    public DNHtmlElementCollection HtmlDocumentGetAll()
    {
        // Collection getters always build a new DNHtmlElementCollection, constructed from null
        // when there is no document.
        return new DNHtmlElementCollection(_control.Document?.All);
    }

    public DNHtmlElementCollection HtmlDocumentGetLinks()
    {
        return new DNHtmlElementCollection(_control.Document?.Links);
    }

    public DNHtmlElementCollection HtmlDocumentGetImages()
    {
        return new DNHtmlElementCollection(_control.Document?.Images);
    }

    public DNHtmlElementCollection HtmlDocumentGetForms()
    {
        return new DNHtmlElementCollection(_control.Document?.Forms);
    }

    // HTMLDocument Methods
    //******************************************************************

    public object InvokeScript(string scriptName)
    {
        // Passes an explicit empty argument array and returns the raw script result, or null when
        // there is no document.
        var result = _control.Document?.InvokeScript(scriptName, new object[] { });
        return result;
    }

    public object InvokeScriptParamString(string scriptName, string param)
    {
        // The single string becomes a one-element array through the collection expression.
        var result = _control.Document?.InvokeScript(scriptName, [param]);
        return result;
    }

    /// <summary>
    /// Same as InvokeScriptParamString but for any object argument.
    /// </summary>
    public object InvokeScriptParamObject1(string scriptName, object param)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param]);
        return result;
    }

    /// <summary>
    /// Fixed-arity variants 2 through 9 place their parameters in the array in declaration order,
    /// so param1 is the script's first argument.
    /// </summary>
    public object InvokeScriptParamObject2(string scriptName, object param1, object param2)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2]);
        return result;
    }

    public object InvokeScriptParamObject3(string scriptName, object param1, object param2, object param3)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3]);
        return result;
    }

    public object InvokeScriptParamObject4(string scriptName, object param1, object param2, object param3, object param4)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4]);
        return result;
    }

    public object InvokeScriptParamObject5(string scriptName, object param1, object param2, object param3, object param4, object param5)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5]);
        return result;
    }

    public object InvokeScriptParamObject6(string scriptName, object param1, object param2, object param3, object param4, object param5, object param6)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6]);
        return result;
    }

    public object InvokeScriptParamObject7(string scriptName, object param1, object param2, object param3, object param4, object param5, object param6, object param7)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7]);
        return result;
    }

    public object InvokeScriptParamObject8(string scriptName, object param1, object param2, object param3, object param4, object param5, object param6, object param7, object param8)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7, param8]);
        return result;
    }

    public object InvokeScriptParamObject9(string scriptName, object param1, object param2, object param3, object param4, object param5, object param6, object param7, object param8, object param9)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7, param8, param9]);
        return result;
    }

    public string InvokeScriptString(string scriptName)
    {
        // as string turns any non-string result, including numbers, into null, and the
        // missing-document case gives null too.
        var result = _control.Document?.InvokeScript(scriptName, new object[] { }) as string;
        return result;
    }

    public string InvokeScriptStringParamString(string scriptName, string param)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject1(string scriptName, object param)
    {
        // Same as InvokeScriptStringParamString but for any object argument.
        var result = _control.Document?.InvokeScript(scriptName, [param]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject2(string scriptName, object param1, object param2)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject3(string scriptName, object param1, object param2, object param3)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject4(string scriptName, object param1, object param2, object param3, object param4)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject5(string scriptName, object param1, object param2, object param3, object param4, object param5)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject6(string scriptName, object param1, object param2, object param3, object param4, object param5, object param6)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject7(string scriptName, object param1, object param2, object param3, object param4, object param5, object param6, object param7)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject8(string scriptName, object param1, object param2, object param3, object param4, object param5, object param6, object param7, object param8)
    {
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7, param8]) as string;
        return result;
    }

    public string InvokeScriptStringParamObject9(string scriptName, object param1, object param2, object param3, object param4, object param5, object param6, object param7, object param8, object param9)
    {
        // Nine-argument string variant; the null-for-non-string rule is the same.
        var result = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7, param8, param9]) as string;
        return result;
    }

    /// <summary>
    /// Returns 0 with isNull true whenever the result is not a boxed int: no document, a null
    /// result, or another type such as a string or a double. A script result of 7 returns 7 with
    /// isNull false; a real result of 0 returns 0 with isNull false, which is how callers tell it
    /// from a missing value.
    /// </summary>
    public int InvokeScriptInt(string scriptName, out bool isNull)
    {
        // isNull starts false and is overwritten only on the non-int path, so every return path
        // leaves it assigned.
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, new object[] { });
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    /// <summary>
    /// Same as InvokeScriptInt; in these signatures isNull comes before the script arguments.
    /// </summary>
    public int InvokeScriptIntParamObject1(string scriptName, out bool isNull, object param)
    {
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public int InvokeScriptIntParamObject2(string scriptName, out bool isNull, object param1, object param2)
    {
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public int InvokeScriptIntParamObject3(string scriptName, out bool isNull, object param1, object param2, object param3)
    {
        isNull = false;
        int result = 0;
        // Every int variant differs only in the argument array; the isNull rule is shared.
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public int InvokeScriptIntParamObject4(string scriptName, out bool isNull, object param1, object param2, object param3, object param4)
    {
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public int InvokeScriptIntParamObject5(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5)
    {
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public int InvokeScriptIntParamObject6(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5, object param6)
    {
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public int InvokeScriptIntParamObject7(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5, object param6, object param7)
    {
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public int InvokeScriptIntParamObject8(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5, object param6, object param7, object param8)
    {
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7, param8]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public int InvokeScriptIntParamObject9(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5, object param6, object param7, object param8, object param9)
    {
        isNull = false;
        int result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7, param8, param9]);
        if (objResult is int resultInt)
        {
            result = resultInt;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    /// <summary>
    /// Mirror of InvokeScriptInt for double; a boxed int is not widened, so a result that arrives
    /// as int 2 returns 0 with isNull true.
    /// </summary>
    public double InvokeScriptDouble(string scriptName, out bool isNull)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, new object[] { });
        // is double matches only a boxed double exactly.
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public double InvokeScriptDoubleParamObject1(string scriptName, out bool isNull, object param)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public double InvokeScriptDoubleParamObject2(string scriptName, out bool isNull, object param1, object param2)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public double InvokeScriptDoubleParamObject3(string scriptName, out bool isNull, object param1, object param2, object param3)
    {
        isNull = false;
        double result = 0;
        // Double variants repeat the int pattern: start from 0 and isNull false, then overwrite
        // one or the other.
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public double InvokeScriptDoubleParamObject4(string scriptName, out bool isNull, object param1, object param2, object param3, object param4)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public double InvokeScriptDoubleParamObject5(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public double InvokeScriptDoubleParamObject6(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5, object param6)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public double InvokeScriptDoubleParamObject7(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5, object param6, object param7)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    public double InvokeScriptDoubleParamObject8(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5, object param6, object param7, object param8)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7, param8]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    /// <summary>
    /// Largest double variant; nine arguments is the most these typed wrappers take, while
    /// ControlDocumentInvokeScript with an array takes any count.
    /// </summary>
    public double InvokeScriptDoubleParamObject9(string scriptName, out bool isNull, object param1, object param2, object param3, object param4, object param5, object param6, object param7, object param8, object param9)
    {
        isNull = false;
        double result = 0;
        object objResult = _control.Document?.InvokeScript(scriptName, [param1, param2, param3, param4, param5, param6, param7, param8, param9]);
        if (objResult is double resultdouble)
        {
            result = resultdouble;
        }
        else
        {
            isNull = true;
        }
        return result;
    }

    // External commands to and from HTML via javascript
    //***************************************************

    public void SetupObjectForScripting()
    {
        // Creates a DNGWebBrowserExternal bound to this control and installs it as the browser's
        // ObjectForScripting, the object page scripts reach as window.external; it replaces any
        // object set earlier through ControlSetObjectForScripting.
        ExternalObjectForScripting = new DNGWebBrowserExternal(this);
        _control.ObjectForScripting = ExternalObjectForScripting;
    }
    /// <summary>
    /// Setting this property alone does not reach the browser; only SetupObjectForScripting assigns
    /// it to _control.ObjectForScripting.
    /// </summary>
    public DNGWebBrowserExternal ExternalObjectForScripting { get; set; }

    /// <summary>
    /// Raised by FormComplete, FormCancel, FormClear and Action1 through Action9; unlike Event*,
    /// they need no Enable step and are not cleared by ClearEventHandlers.
    /// </summary>
    public event DNEventHandler ExternalFormComplete;
    public event DNEventHandler ExternalFormCancel;
    public event DNEventHandler ExternalFormClear;
    public event DNEventHandler ExternalAction1;
    public event DNEventHandler ExternalAction2;
    public event DNEventHandler ExternalAction3;
    public event DNEventHandler ExternalAction4;
    public event DNEventHandler ExternalAction5;
    public event DNEventHandler ExternalAction6;
    public event DNEventHandler ExternalAction7;
    public event DNEventHandler ExternalAction8;
    public event DNEventHandler ExternalAction9;

    /// <summary>
    /// Raises with a null sender, so the only reference to this control travels inside the
    /// DNEventArgs; ?. makes the call a no-op without subscribers.
    /// </summary>
    public void FormComplete()
    {
        ExternalFormComplete?.Invoke(null, new DNEventArgs(this));
    }

    public void FormCancel()
    {
        ExternalFormCancel?.Invoke(null, new DNEventArgs(this));
    }

    public void FormClear()
    {
        ExternalFormClear?.Invoke(null, new DNEventArgs(this));
    }

    /// <summary>
    /// Action1 to Action9 follow the same pattern, each raising only its own numbered event.
    /// </summary>
    public void Action1()
    {
        ExternalAction1?.Invoke(null, new DNEventArgs(this));
    }

    public void Action2()
    {
        ExternalAction2?.Invoke(null, new DNEventArgs(this));
    }

    public void Action3()
    {
        ExternalAction3?.Invoke(null, new DNEventArgs(this));
    }

    public void Action4()
    {
        ExternalAction4?.Invoke(null, new DNEventArgs(this));
    }

    public void Action5()
    {
        ExternalAction5?.Invoke(null, new DNEventArgs(this));
    }

    public void Action6()
    {
        ExternalAction6?.Invoke(null, new DNEventArgs(this));
    }

    public void Action7()
    {
        ExternalAction7?.Invoke(null, new DNEventArgs(this));
    }

    public void Action8()
    {
        ExternalAction8?.Invoke(null, new DNEventArgs(this));
    }

    public void Action9()
    {
        ExternalAction9?.Invoke(null, new DNEventArgs(this));
    }
}
