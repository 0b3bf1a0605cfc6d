/*
 * Placeholder for WPF's PresentationFramework: it is no WPF. Mono ships no WPF and will not load a
 * class whose member signatures name a WPF type it cannot find; this assembly holds only the WPF
 * types that the non-WPF code names and calls, so that code loads and runs under Mono. The WPF
 * projects compile against the real reference assemblies and never reference it.
 */
using System;

namespace System.Windows.Controls
{
    public class UserControl
    {
    }
}

namespace System.Windows
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1
    }

    public sealed class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
