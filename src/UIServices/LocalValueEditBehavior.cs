using System.Windows;

namespace KwlInbetriebnahme.UIServices
{
    public static class LocalValueEditBehavior
    {
    }
}
