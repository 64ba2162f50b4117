/*
 * A protobuf message holding a text string, two unsigned 64-bit times and a redirect string, plus
 * any unknown fields kept from parsing. The public WriteTo and MergeFrom(CodedInputStream) calls
 * hand off to the buffer-based InternalWriteTo and InternalMergeFrom. Fields still at their
 * default (empty string or zero) are skipped when writing, sizing, hashing and merging, so
 * defaults never reach the wire. Unknown fields travel through copying, merging, equality, hashing
 * and re-serialization.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Thalamus
{
    public sealed class Text : IMessage<Text>, IMessage, System.IEquatable<Text>, IDeepCloneable<Text>, IBufferMessage
    {
        /// <summary>
        /// Each parse builds a fresh Text from this factory and then merges the input into it.
        /// </summary>
        private static readonly MessageParser<Text> _parser = new MessageParser<Text>(() => new Text());

        /// <summary>
        /// Stays null until an unrecognized tag is read or merged in, so every use either checks
        /// for null or goes through the UnknownFieldSet helpers.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        public const int Text_FieldNumber = 1;
        public const int TimeFieldNumber = 2;
        public const int RemoteTimeFieldNumber = 3;
        public const int RedirectFieldNumber = 4;

        /// <summary>
        /// Strings start empty rather than null, and the setters reject null, so the Length checks
        /// elsewhere never see a null.
        /// </summary>
        private string text_ = "";
        private ulong time_;
        private ulong remoteTime_;
        private string redirect_ = "";

        public static MessageParser<Text> Parser => _parser;

        /// <summary>
        /// Looks up the descriptor by its position, 17, in the reflection class's message list.
        /// </summary>
        public static MessageDescriptor Descriptor => ThalamusReflection.Descriptor.MessageTypes[17];

        MessageDescriptor IMessage.Descriptor => Descriptor;

        public Text()
        {
        }

        public Text(Text other) : this()
        {
            text_ = other.text_;
            time_ = other.time_;
            remoteTime_ = other.remoteTime_;
            redirect_ = other.redirect_;
            // The unknown-field set is cloned rather than shared, so the copy and the source can
            // change independently.
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        public Text Clone()
        {
            return new Text(this);
        }

        public string Text_
        {
            get { return text_; }
            // CheckNotNull throws ArgumentNullException for null, which keeps the empty-string
            // default meaning "unset".
            set { text_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public ulong Time
        {
            get { return time_; }
            set { time_ = value; }
        }

        public ulong RemoteTime
        {
            get { return remoteTime_; }
            set { remoteTime_ = value; }
        }

        public string Redirect
        {
            get { return redirect_; }
            set { redirect_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public override bool Equals(object other)
        {
            return Equals(other as Text);
        }

        public bool Equals(Text other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(other, this))
                return true;
            if (Text_ != other.Text_)
                return false;
            if (Time != other.Time)
                return false;
            if (RemoteTime != other.RemoteTime)
                return false;
            if (Redirect != other.Redirect)
                return false;
            // The static object.Equals treats two null sets as equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        public override int GetHashCode()
        {
            // Default fields are left out of the XOR, so a message with every field at its default
            // hashes to 1.
            int hash = 1;
            if (Text_.Length != 0)
                hash ^= Text_.GetHashCode();
            if (Time != 0UL)
                hash ^= Time.GetHashCode();
            if (RemoteTime != 0UL)
                hash ^= RemoteTime.GetHashCode();
            if (Redirect.Length != 0)
                hash ^= Redirect.GetHashCode();
            if (_unknownFields != null)
                hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (Text_.Length != 0)
            {
                // Each tag is the field number shifted left by 3, OR'd with the wire type: field 1
                // as length-delimited (2) gives 10, fields 2 and 3 as varints give 16 and 24, and
                // field 4 gives 34.
                output.WriteRawTag(10);
                output.WriteString(Text_);
            }
            if (Time != 0UL)
            {
                output.WriteRawTag(16);
                output.WriteUInt64(Time);
            }
            if (RemoteTime != 0UL)
            {
                output.WriteRawTag(24);
                output.WriteUInt64(RemoteTime);
            }
            if (Redirect.Length != 0)
            {
                output.WriteRawTag(34);
                output.WriteString(Redirect);
            }
            // Unknown fields are written after the known ones.
            if (_unknownFields != null)
                _unknownFields.WriteTo(ref output);
        }

        public int CalculateSize()
        {
            int size = 0;
            if (Text_.Length != 0)
                size += 1 + CodedOutputStream.ComputeStringSize(Text_);
            if (Time != 0UL)
                size += 1 + CodedOutputStream.ComputeUInt64Size(Time);
            if (RemoteTime != 0UL)
                size += 1 + CodedOutputStream.ComputeUInt64Size(RemoteTime);
            if (Redirect.Length != 0)
                size += 1 + CodedOutputStream.ComputeStringSize(Redirect);
            if (_unknownFields != null)
                size += _unknownFields.CalculateSize();
            return size;
        }

        public void MergeFrom(Text other)
        {
            if (other == null)
                return;
            // Only non-default values overwrite, so merging a message whose Time is zero cannot
            // reset this one's Time.
            if (other.Text_.Length != 0)
                Text_ = other.Text_;
            if (other.Time != 0UL)
                Time = other.Time;
            if (other.RemoteTime != 0UL)
                RemoteTime = other.RemoteTime;
            if (other.Redirect.Length != 0)
                Redirect = other.Redirect;
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input or the current length limit, which ends
            // the loop.
            while ((tag = input.ReadTag()) != 0U)
            {
                switch (tag)
                {
                    case 10:
                        // A repeated occurrence of a field simply overwrites the earlier one, so
                        // the last value wins.
                        Text_ = input.ReadString();
                        break;
                    case 16:
                        Time = input.ReadUInt64();
                        break;
                    case 24:
                        RemoteTime = input.ReadUInt64();
                        break;
                    case 34:
                        Redirect = input.ReadString();
                        break;
                    default:
                        // Any other tag, including a known field number with an unexpected wire
                        // type, is kept as an unknown field.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }
}
