using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace Thalamus;

public sealed class AnalogRequest : IMessage<AnalogRequest>, IMessage, IEquatable<AnalogRequest>, IDeepCloneable<AnalogRequest>, IBufferMessage
{
    private static readonly MessageParser<AnalogRequest> _parser = new MessageParser<AnalogRequest>(() => new AnalogRequest());
    private static readonly FieldCodec<int> _repeated_channels_codec = FieldCodec.ForInt32(18u);
    private static readonly FieldCodec<string> _repeated_channelNames_codec = FieldCodec.ForString(26u);

    private UnknownFieldSet _unknownFields;

    public const int NodeFieldNumber = 1;
    private NodeSelector node_;

    public const int ChannelsFieldNumber = 2;
    private readonly RepeatedField<int> channels_ = new RepeatedField<int>();

    public const int ChannelNamesFieldNumber = 3;
    private readonly RepeatedField<string> channelNames_ = new RepeatedField<string>();

    public const int NativeFormatsFieldNumber = 4;
    private bool nativeFormats_;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static MessageParser<AnalogRequest> Parser => _parser;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static MessageDescriptor Descriptor => ThalamusReflection.Descriptor.MessageTypes[34];

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    MessageDescriptor IMessage.Descriptor => Descriptor;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public AnalogRequest() {
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public AnalogRequest(AnalogRequest other) : this() {
        node_ = other.node_?.Clone();
        channels_ = other.channels_.Clone();
        channelNames_ = other.channelNames_.Clone();
        nativeFormats_ = other.nativeFormats_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public AnalogRequest Clone() {
        return new AnalogRequest(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public NodeSelector Node {
        get { return node_; }
        set { node_ = value; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public RepeatedField<int> Channels => channels_;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public RepeatedField<string> ChannelNames => channelNames_;

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool NativeFormats {
        get { return nativeFormats_; }
        set { nativeFormats_ = value; }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
        return Equals(other as AnalogRequest);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool Equals(AnalogRequest other) {
        if (other is null) {
            return false;
        }
        if (ReferenceEquals(other, this)) {
            return true;
        }
        if (!object.Equals(Node, other.Node)) {
            return false;
        }
        if (!channels_.Equals(other.channels_)) {
            return false;
        }
        if (!channelNames_.Equals(other.channelNames_)) {
            return false;
        }
        if (NativeFormats != other.NativeFormats) {
            return false;
        }
        return object.Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override int GetHashCode() {
        int hash = 1;
        if (node_ != null) {
            hash ^= Node.GetHashCode();
        }
        hash ^= channels_.GetHashCode();
        hash ^= channelNames_.GetHashCode();
        if (NativeFormats) {
            hash ^= NativeFormats.GetHashCode();
        }
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override string ToString() {
        return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output) {
        output.WriteRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output) {
        if (node_ != null) {
            output.WriteRawTag(10);
            output.WriteMessage(Node);
        }
        channels_.WriteTo(ref output, _repeated_channels_codec);
        channelNames_.WriteTo(ref output, _repeated_channelNames_codec);
        if (NativeFormats) {
            output.WriteRawTag(32);
            output.WriteBool(NativeFormats);
        }
        _unknownFields?.WriteTo(ref output);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int CalculateSize() {
        int size = 0;
        if (node_ != null) {
            size += 1 + CodedOutputStream.ComputeMessageSize(Node);
        }
        size += channels_.CalculateSize(_repeated_channels_codec);
        size += channelNames_.CalculateSize(_repeated_channelNames_codec);
        if (NativeFormats) {
            size += 2;
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(AnalogRequest other) {
        if (other is null) {
            return;
        }
        if (other.node_ != null) {
            if (node_ == null) {
                Node = new NodeSelector();
            }
            Node.MergeFrom(other.Node);
        }
        channels_.Add(other.channels_);
        channelNames_.Add(other.channelNames_);
        if (other.NativeFormats) {
            NativeFormats = other.NativeFormats;
        }
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input) {
        input.ReadRawMessage(this);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0u) {
            switch (tag) {
                case 10:
                    if (node_ == null) {
                        Node = new NodeSelector();
                    }
                    input.ReadMessage(Node);
                    break;
                case 16:
                case 18:
                    channels_.AddEntriesFrom(ref input, _repeated_channels_codec);
                    break;
                case 26:
                    channelNames_.AddEntriesFrom(ref input, _repeated_channelNames_codec);
                    break;
                case 32:
                    NativeFormats = input.ReadBool();
                    break;
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
            }
        }
    }
}
