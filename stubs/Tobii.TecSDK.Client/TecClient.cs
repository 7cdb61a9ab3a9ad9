// Stand-in for the Tobii eye tracker's SDK (a device, not rebuilt): the members that App,
// MainWindow and MyKeyboard call. No tracker is driven; a gaze activation is the routed event
// WindowBoundInteraction.ActivateEvent raised on an element.
using System;
using System.Windows;

namespace Tobii.TecSDK.Client
{
    public class TecSdkException : Exception
    {
    }

    // Init connects to the tracker and Close lets it go; without a device there is nothing to do.
    public static class TecClient
    {
        public static void Init(string applicationName)
        {
        }

        public static void Close()
        {
        }
    }
}

namespace Tobii.TecSDK.Client.Interaction.Wpf
{
    public static class WindowBoundInteraction
    {
        public static readonly RoutedEvent ActivateEvent = EventManager.RegisterRoutedEvent(
            "Activate", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WindowBoundInteraction));

        /// <summary>Runs handler when the element is activated by gaze.</summary>
        public static void AddActivateHandler(UIElement element, RoutedEventHandler handler)
        {
            element.AddHandler(ActivateEvent, handler);
        }
    }
}

namespace Tobii.TecSDK.Client.Wpf
{
    // The namespace of the SDK's WPF helpers, which MainWindow imports and calls nothing from.
    internal static class Namespace
    {
    }
}
