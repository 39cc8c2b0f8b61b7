// Stand-in for the project's changed protobuf-net ProtoReader: forwards to the served protobuf-net 2.4.4 reader (sealed there) and adds NewDefaultProtoReader, getEncoding, ReadBytes and Reset.
extern alias protobufnet;

using System;
using System.IO;
using System.Text;
using PB = protobufnet::ProtoBuf;

namespace ProtoBuf
{
    public sealed class ProtoReader : IDisposable
    {
        static readonly UTF8Encoding _encoding = new UTF8Encoding();

        readonly Stream _stream;
        PB.ProtoReader _reader;

        public ProtoReader(Stream source, Meta.TypeModel model, SerializationContext context)
            : this(source, model, context, -1)
        {
        }

        public ProtoReader(Stream source, Meta.TypeModel model, SerializationContext context, int length)
            : this(source, PB.ProtoReader.Create(source, null == model ? null : model._model, null == context ? null : context._context, length))
        {
        }

        ProtoReader(Stream source, PB.ProtoReader reader)
        {
            _stream = source;
            _reader = reader;
        }

        /// <summary>
        /// A reader over the whole stream with the default model and no context.
        /// </summary>
        public static ProtoReader NewDefaultProtoReader(Stream source)
        {
            return new ProtoReader(source, PB.ProtoReader.Create(source, PB.Meta.RuntimeTypeModel.Default, null, -1));
        }

        public static UTF8Encoding getEncoding()
        {
            return _encoding;
        }

        /// <summary>
        /// The current (length-prefixed) field's bytes.
        /// </summary>
        public byte[] ReadBytes()
        {
            return PB.ProtoReader.AppendBytes(null, _reader);
        }

        /// <summary>
        /// Starts reading the stream again from its beginning.
        /// </summary>
        public void Reset()
        {
            PB.ProtoReader old = _reader;
            _stream.Position = 0;
            _reader = PB.ProtoReader.Create(_stream, old.Model, old.Context, -1);
            old.Dispose();
        }

        public int FieldNumber { get { return _reader.FieldNumber; } }
        public WireType WireType { get { return (WireType)_reader.WireType; } }
        public bool InternStrings { get { return _reader.InternStrings; } set { _reader.InternStrings = value; } }
        /// <summary>
        /// Context and Model build a new wrapper on every read, so two reads never give the same
        /// object, unlike protobuf-net, where each returns the one instance the reader holds.
        /// </summary>
        public SerializationContext Context { get { return null == _reader.Context ? null : new SerializationContext(_reader.Context); } }
        public int Position { get { return _reader.Position; } }
        public Meta.TypeModel Model { get { return null == _reader.Model ? null : new Meta.TypeModel(_reader.Model); } }

        public void Dispose() { _reader.Dispose(); }
        public uint ReadUInt32() { return _reader.ReadUInt32(); }
        public short ReadInt16() { return _reader.ReadInt16(); }
        public ushort ReadUInt16() { return _reader.ReadUInt16(); }
        public byte ReadByte() { return _reader.ReadByte(); }
        public sbyte ReadSByte() { return _reader.ReadSByte(); }
        public int ReadInt32() { return _reader.ReadInt32(); }
        public long ReadInt64() { return _reader.ReadInt64(); }
        public ulong ReadUInt64() { return _reader.ReadUInt64(); }
        public string ReadString() { return _reader.ReadString(); }
        public double ReadDouble() { return _reader.ReadDouble(); }
        public float ReadSingle() { return _reader.ReadSingle(); }
        public bool ReadBoolean() { return _reader.ReadBoolean(); }
        public int ReadFieldHeader() { return _reader.ReadFieldHeader(); }
        public bool TryReadFieldHeader(int field) { return _reader.TryReadFieldHeader(field); }
        public void Hint(WireType wireType) { _reader.Hint((PB.WireType)wireType); }
        public void Assert(WireType wireType) { _reader.Assert((PB.WireType)wireType); }
        public void SkipField() { _reader.SkipField(); }
        public void ThrowEnumException(Type type, int value) { _reader.ThrowEnumException(type, value); }
        public void AppendExtensionData(IExtensible instance) { _reader.AppendExtensionData(instance); }
        public Type ReadType() { return _reader.ReadType(); }

        public static object ReadObject(object value, int key, ProtoReader reader) { return PB.ProtoReader.ReadObject(value, key, reader._reader); }
        public static SubItemToken StartSubItem(ProtoReader reader) { return new SubItemToken(PB.ProtoReader.StartSubItem(reader._reader)); }
        public static void EndSubItem(SubItemToken token, ProtoReader reader) { PB.ProtoReader.EndSubItem(token._token, reader._reader); }
        public static byte[] AppendBytes(byte[] value, ProtoReader reader) { return PB.ProtoReader.AppendBytes(value, reader._reader); }
        public static bool HasSubValue(WireType wireType, ProtoReader source) { return PB.ProtoReader.HasSubValue((PB.WireType)wireType, source._reader); }
        public static void NoteObject(object value, ProtoReader reader) { PB.ProtoReader.NoteObject(value, reader._reader); }

        public static int ReadLengthPrefix(Stream source, bool expectHeader, PrefixStyle style, out int fieldNumber)
        {
            return PB.ProtoReader.ReadLengthPrefix(source, expectHeader, (PB.PrefixStyle)style, out fieldNumber);
        }

        public static int ReadLengthPrefix(Stream source, bool expectHeader, PrefixStyle style, out int fieldNumber, out int bytesRead)
        {
            return PB.ProtoReader.ReadLengthPrefix(source, expectHeader, (PB.PrefixStyle)style, out fieldNumber, out bytesRead);
        }

        public static int DirectReadLittleEndianInt32(Stream source) { return PB.ProtoReader.DirectReadLittleEndianInt32(source); }
        public static int DirectReadBigEndianInt32(Stream source) { return PB.ProtoReader.DirectReadBigEndianInt32(source); }
        public static int DirectReadVarintInt32(Stream source) { return PB.ProtoReader.DirectReadVarintInt32(source); }
        public static byte[] DirectReadBytes(Stream source, int count) { return PB.ProtoReader.DirectReadBytes(source, count); }
        public static void DirectReadBytes(Stream source, byte[] buffer, int offset, int count) { PB.ProtoReader.DirectReadBytes(source, buffer, offset, count); }
        public static string DirectReadString(Stream source, int length) { return PB.ProtoReader.DirectReadString(source, length); }
    }
}
