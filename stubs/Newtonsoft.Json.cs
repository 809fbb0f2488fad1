// Stands in for the parts of Json.NET that src/Newtonsoft names and no package serves: empty types.
namespace Newtonsoft.Json.Converters
{
    public interface IXmlNode { }
}

namespace Newtonsoft.Json.ObservableSupport
{
    public class AddingNewEventArgs { }

    public class NotifyCollectionChangedEventArgs { }

    public class PropertyChangingEventArgs { }
}
