// Stand-in for the SharpSerializer library (binary mode): the work is handed to MessagePack's typeless serializer.
using System.IO;
using MessagePack;
using MessagePack.Resolvers;

namespace Framework.Serialize
{
    public enum BinarySerializationMode
    {
        Burst
    }

    public class SharpSerializerBinarySettings
    {
        public SharpSerializerBinarySettings(BinarySerializationMode a_Mode)
        {
        }
    }

    /// <summary>
    /// Writes an object graph with the type of every value, so a Dictionary&lt;string, object&gt; of
    /// int, bool, string, TimeSpan and DateTime comes back with the same types; a DateTime keeps its
    /// Kind (NativeDateTimeResolver).
    /// </summary>
    public class SharpSerializer
    {
        private static readonly MessagePackSerializerOptions s_Options = MessagePackSerializerOptions.Standard.WithResolver(
            CompositeResolver.Create(NativeDateTimeResolver.Instance, TypelessContractlessStandardResolver.Instance));

        /// <summary>
        /// The callers pass true (binary); the stand-in has no XML mode.
        /// </summary>
        public SharpSerializer(bool a_BinarySerialization)
        {
        }

        public SharpSerializer(SharpSerializerBinarySettings a_Settings)
        {
        }

        public void Serialize(object a_Data, Stream a_Stream)
        {
            MessagePackSerializer.Typeless.Serialize(a_Stream, a_Data, s_Options);
        }

        public object Deserialize(Stream a_Stream)
        {
            return MessagePackSerializer.Typeless.Deserialize(a_Stream, s_Options);
        }
    }
}
