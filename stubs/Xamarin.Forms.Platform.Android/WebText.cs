// Stands in for Android's WebView (WebViewRenderer): it loads the page at a WebView's source (a
// UrlWebViewSource, fetched with HttpClient), raises Navigating and Navigated as the renderer does,
// and keeps the page as plain text (HtmlAgilityPack), one line per block element, for the screen.
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace Xamarin.Forms.Platform.Android
{
    class WebText
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly ConditionalWeakTable<WebView, Loaded> loaded = new ConditionalWeakTable<WebView, Loaded>();

        /// <summary>The text of the page the web view shows ("" before it loaded).</summary>
        public string TextOf(WebView web)
        {
            return loaded.TryGetValue(web, out var page) ? page.Text : "";
        }

        /// <summary>Loads the view's source when it changed since the last load.</summary>
        public void Update(WebView web)
        {
            var source = web.Source;
            var url = (source as UrlWebViewSource)?.Url;
            if (loaded.TryGetValue(web, out var page) && page.Url == url)
            {
                return;
            }
            loaded.AddOrUpdate(web, new Loaded { Url = url, Text = "" });
            if (url == null)
            {
                return;
            }
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            ((IWebViewController)web).SendNavigating(navigating);
            if (navigating.Cancel)
            {
                return;
            }
            var result = WebNavigationResult.Success;
            string text;
            try
            {
                text = ToText(http.GetStringAsync(url).GetAwaiter().GetResult());
            }
            catch (Exception e)
            {
                result = e is TaskCanceledException ? WebNavigationResult.Timeout : WebNavigationResult.Failure;
                text = "(page not loaded: " + e.Message + ")";
            }
            loaded.AddOrUpdate(web, new Loaded { Url = url, Text = text });
            ((IWebViewController)web).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, result));
        }

        /// <summary>The visible text of an HTML page: one line per block, spaces collapsed.</summary>
        static string ToText(string html)
        {
            var document = new HtmlDocument();
            document.LoadHtml(html ?? "");
            var text = new StringBuilder();
            Append(document.DocumentNode, text);
            var lines = text.ToString().Split('\n');
            var result = new StringBuilder();
            foreach (var line in lines)
            {
                var clean = Regex.Replace(line, @"\s+", " ").Trim();
                if (clean.Length > 0)
                {
                    result.Append(clean).Append('\n');
                }
            }
            return result.ToString().TrimEnd('\n');
        }

        static void Append(HtmlNode node, StringBuilder text)
        {
            switch (node.NodeType)
            {
                case HtmlNodeType.Text:
                    text.Append(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text));
                    return;
                case HtmlNodeType.Comment:
                    return;
            }
            var name = node.Name.ToLowerInvariant();
            if (name == "script" || name == "style" || name == "head" || name == "noscript" || name == "template")
            {
                return;
            }
            bool block = Regex.IsMatch(name, "^(p|div|br|li|tr|h[1-6]|table|ul|ol|section|article|header|footer|nav|form|blockquote|pre|hr|dt|dd|title|body)$");
            if (block)
            {
                text.Append('\n');
            }
            foreach (var child in node.ChildNodes)
            {
                Append(child, text);
            }
            if (name == "td" || name == "th")
            {
                text.Append(' ');
            }
            if (block)
            {
                text.Append('\n');
            }
        }

        class Loaded
        {
            public string Url;
            public string Text;
        }
    }
}
