// Stand-in for the Rg.Plugins.Popup package (not served by any registry here): keeps the popups
// in a stack above Application.Current.MainPage. As the Android build of the package does, a
// pushed popup gets MainPage as its Parent, so its Navigation reaches the app's NavigationPage,
// and loses it again when popped. Popping from an empty stack throws, as the package does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    internal class PopupNavigationImpl : IPopupNavigation
    {
        readonly object locker = new object();
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (locker)
                {
                    return stack.ToArray();
                }
            }
        }

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (locker)
            {
                stack.Add(page);
            }
            return OnMainThread(() =>
            {
                page.Parent = Application.Current?.MainPage;
                page.SendAppearing();
            });
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage page;
            lock (locker)
            {
                if (stack.Count == 0)
                {
                    throw new IndexOutOfRangeException("No Page in PopupStack");
                }
                page = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
            }
            return OnMainThread(() => Remove(page));
        }

        public Task PopAllAsync(bool animate = true)
        {
            PopupPage[] pages;
            lock (locker)
            {
                if (stack.Count == 0)
                {
                    throw new IndexOutOfRangeException("No Page in PopupStack");
                }
                pages = stack.ToArray();
                stack.Clear();
            }
            return OnMainThread(() =>
            {
                for (int i = pages.Length - 1; i >= 0; i--)
                {
                    Remove(pages[i]);
                }
            });
        }

        void Remove(PopupPage page)
        {
            page.SendDisappearing();
            page.Parent = null;
        }

        // The package runs its page work on the main thread; this runs it inline when already there.
        static Task OnMainThread(Action action)
        {
            if (Device.IsInvokeRequired)
            {
                return Device.InvokeOnMainThreadAsync(action);
            }
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception ex)
            {
                return Task.FromException(ex);
            }
        }
    }
}
