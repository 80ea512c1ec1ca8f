using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SepulcherCommon
{
    /// <summary>
    /// The one formatter both ends use to put commands on the stream.
    /// </summary>
    public static class FormatterFactory
    {
        public static IFormatter GetFormatter()
        {
            return new BinaryFormatter();
        }
    }
}
