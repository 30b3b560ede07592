// Stand-in for the widget SDK's CSS.WidgetExtension.Core.IWidgetExtension, which is not available
// here; nothing calls a member of it.
namespace CSS.WidgetExtension.Core
{
    public interface IWidgetExtension
    {
    }
}
