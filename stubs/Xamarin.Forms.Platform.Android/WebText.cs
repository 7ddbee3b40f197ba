// Stands in for Android's WebView (WebViewRenderer): it loads the page at a WebView's source (a
// UrlWebViewSource, fetched with HttpClient), raises Navigating and Navigated as the renderer does,
// and keeps the page as plain text (HtmlAgilityPack), one line per paragraph, heading or line
// break, for the screen (the pages come from the API stand-in: head, h1, h2, p, br).
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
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
            ((IWebViewController)web).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url));
            var result = WebNavigationResult.Success;
            string text;
            try
            {
                text = ToText(http.GetStringAsync(url).GetAwaiter().GetResult());
            }
            catch (Exception e)
            {
                result = WebNavigationResult.Failure;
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
            if (node.NodeType == HtmlNodeType.Text)
            {
                text.Append(HtmlEntity.DeEntitize(((HtmlTextNode)node).Text));
                return;
            }
            if (node.Name == "head")
            {
                return;
            }
            bool block = node.Name == "p" || node.Name == "br" || node.Name == "h1" || node.Name == "h2";
            if (block)
            {
                text.Append('\n');
            }
            foreach (var child in node.ChildNodes)
            {
                Append(child, text);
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
