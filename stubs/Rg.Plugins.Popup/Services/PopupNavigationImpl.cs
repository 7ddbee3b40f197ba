// Stand-in for the Rg.Plugins.Popup package (not served by any registry here): keeps the popups
// in a stack above Application.Current.MainPage. As the Android build of the package does, a
// pushed popup gets MainPage as its Parent, so its Navigation reaches the app's NavigationPage,
// and loses it again when popped. Popping from an empty stack throws, as the package does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    internal class PopupNavigationImpl : IPopupNavigation
    {
        readonly object locker = new object();
        readonly List<PopupPage> stack = new List<PopupPage>();

        public event EventHandler<PopupNavigationEventArgs> Pushed;

        public event EventHandler<PopupNavigationEventArgs> Popped;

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
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            lock (locker)
            {
                if (stack.Contains(page))
                {
                    throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
                }
                stack.Add(page);
            }
            return OnMainThread(() =>
            {
                page.Parent = Application.Current?.MainPage;
                page.SendAppearing();
                Pushed?.Invoke(this, new PopupNavigationEventArgs(page, animate));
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
            return OnMainThread(() => Remove(page, animate));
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
                    Remove(pages[i], animate);
                }
            });
        }

        void Remove(PopupPage page, bool animate)
        {
            page.SendDisappearing();
            page.Parent = null;
            Popped?.Invoke(this, new PopupNavigationEventArgs(page, animate));
        }

        // The package runs its page work on the main thread; this runs it inline when already
        // there, or when no platform has set Device.PlatformServices (its getter then throws).
        static Task OnMainThread(Action action)
        {
            bool invokeRequired;
            try
            {
                invokeRequired = Device.IsInvokeRequired;
            }
            catch (InvalidOperationException)
            {
                invokeRequired = false;
            }
            if (invokeRequired)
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
