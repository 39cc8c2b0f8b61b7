// Stand-in for the project's changed protobuf-net: the small types ProtoReader's binding names, each forwarding to (or matching) the served protobuf-net 2.4.4 one.
extern alias protobufnet;

using PB = protobufnet::ProtoBuf;

namespace ProtoBuf
{
    public enum WireType
    {
        None = -1, Variant = 0, Fixed64 = 1, String = 2, StartGroup = 3, EndGroup = 4, Fixed32 = 5, SignedVariant = 8
    }

    public enum PrefixStyle
    {
        None = 0, Base128 = 1, Fixed32 = 2, Fixed32BigEndian = 3
    }

    /// <summary>
    /// Objects that keep fields they do not know; the served reader appends them.
    /// </summary>
    public interface IExtensible : PB.IExtensible
    {
    }

    public struct SubItemToken
    {
        internal readonly PB.SubItemToken _token;

        internal SubItemToken(PB.SubItemToken token)
        {
            _token = token;
        }
    }

    public sealed class SerializationContext
    {
        internal readonly PB.SerializationContext _context;

        internal SerializationContext(PB.SerializationContext context)
        {
            _context = context;
        }
    }

    namespace Meta
    {
        public class TypeModel
        {
            internal readonly PB.Meta.TypeModel _model;

            internal TypeModel(PB.Meta.TypeModel model)
            {
                _model = model;
            }
        }
    }
}
