/*
 * Defines a protocol buffer message that holds one record, so that stored records can be
 * serialized and parsed back. A record has at most one payload from nine message kinds, held in
 * the body oneof, plus a time, a node string and a sequence number. The body is kept as one object
 * field and a case enum. Each typed property reads the object only while its case matches, and
 * each setter replaces both fields. Writing goes from WriteTo into InternalWriteTo, which emits
 * fields in field-number order and skips zero or empty scalars; CalculateSize must give the same
 * byte count. Parsing goes through Parser or MergeFrom(CodedInputStream) into InternalMergeFrom,
 * which dispatches on wire tags and keeps unrecognized fields so they are written back out.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Thalamus {

  /// <summary>
  // A structure that can hold all messages of a single record, so
  // that stored messages can be serialized
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class StorageRecord : pb::IMessage<StorageRecord>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser shared by all callers; its factory creates a fresh empty record for each parse,
    /// so parses do not share state through it.
    /// </summary>
    private static readonly pb::MessageParser<StorageRecord> _parser = new pb::MessageParser<StorageRecord>(() => new StorageRecord());
    /// <summary>
    /// Holds fields read from input whose tags this message does not recognize. It stays null until
    /// such a field is met, and it is written after the known fields, so that data survives a parse
    /// and re-serialize round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Static entry point for turning bytes or streams into new StorageRecord instances through the
    /// shared parser.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<StorageRecord> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the message list of the reflection
      // descriptor. The index has to match that list's order, or reflection and JSON formatting
      // would describe a different message.
      get { return global::Thalamus.ThalamusReflection.Descriptor.MessageTypes[18]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member that returns the same static descriptor, so code holding only an
      // IMessage reference can reach it.
      get { return Descriptor; }
    }

    /// <summary>
    /// All fields start at their defaults: body case None, Time and Seq zero, Node empty, no
    /// unknown fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StorageRecord() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StorageRecord(StorageRecord other) : this() {
      // The scalars are copied by value, and the node string is immutable, so the copy can share
      // it.
      time_ = other.time_;
      node_ = other.node_;
      seq_ = other.seq_;
      // Only the active body member is deep-copied with Clone, so the copy holds its own payload
      // instead of the source's. When the source case is None, nothing is assigned and the copy
      // keeps None.
      switch (other.BodyCase) {
        case BodyOneofCase.Analog:
          Analog = other.Analog.Clone();
          break;
        case BodyOneofCase.Xsens:
          Xsens = other.Xsens.Clone();
          break;
        case BodyOneofCase.Event:
          Event = other.Event.Clone();
          break;
        case BodyOneofCase.Image:
          Image = other.Image.Clone();
          break;
        case BodyOneofCase.Text:
          Text = other.Text.Clone();
          break;
        case BodyOneofCase.Compressed:
          Compressed = other.Compressed.Clone();
          break;
        case BodyOneofCase.Metadata:
          Metadata = other.Metadata.Clone();
          break;
        case BodyOneofCase.File:
          File = other.File.Clone();
          break;
        case BodyOneofCase.Blob:
          Blob = other.Blob.Clone();
          break;
      }

      // Unknown fields are cloned too, so bytes kept from an earlier parse are also written by the
      // copy.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StorageRecord Clone() {
      // Delegates to the copy constructor, so the result is a deep copy of the body and the
      // unknown fields.
      return new StorageRecord(this);
    }

    /// <summary>Field number for the "analog" field.</summary>
    public const int AnalogFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.AnalogResponse Analog {
      // Returns the stored body only while the case is Analog, so reading a member that is not
      // active gives null instead of failing a cast.
      get { return bodyCase_ == BodyOneofCase.Analog ? (global::Thalamus.AnalogResponse) body_ : null; }
      set {
        body_ = value;
        // Setting a value replaces whatever member was active before, and setting null clears the
        // oneof to None. For example, assigning Xsens after Analog makes Analog read null.
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.Analog;
      }
    }

    /// <summary>Field number for the "xsens" field.</summary>
    public const int XsensFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.XsensResponse Xsens {
      get { return bodyCase_ == BodyOneofCase.Xsens ? (global::Thalamus.XsensResponse) body_ : null; }
      set {
        body_ = value;
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.Xsens;
      }
    }

    /// <summary>Field number for the "event" field.</summary>
    public const int EventFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.Event Event {
      get { return bodyCase_ == BodyOneofCase.Event ? (global::Thalamus.Event) body_ : null; }
      set {
        body_ = value;
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.Event;
      }
    }

    /// <summary>Field number for the "image" field.</summary>
    public const int ImageFieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.Image Image {
      get { return bodyCase_ == BodyOneofCase.Image ? (global::Thalamus.Image) body_ : null; }
      set {
        body_ = value;
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.Image;
      }
    }

    /// <summary>Field number for the "text" field.</summary>
    public const int TextFieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.Text Text {
      get { return bodyCase_ == BodyOneofCase.Text ? (global::Thalamus.Text) body_ : null; }
      set {
        body_ = value;
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.Text;
      }
    }

    /// <summary>Field number for the "compressed" field.</summary>
    public const int CompressedFieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.Compressed Compressed {
      get { return bodyCase_ == BodyOneofCase.Compressed ? (global::Thalamus.Compressed) body_ : null; }
      set {
        body_ = value;
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.Compressed;
      }
    }

    /// <summary>Field number for the "metadata" field.</summary>
    public const int MetadataFieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.Metadata Metadata {
      get { return bodyCase_ == BodyOneofCase.Metadata ? (global::Thalamus.Metadata) body_ : null; }
      set {
        body_ = value;
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.Metadata;
      }
    }

    /// <summary>Field number for the "file" field.</summary>
    public const int FileFieldNumber = 10;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.File File {
      get { return bodyCase_ == BodyOneofCase.File ? (global::Thalamus.File) body_ : null; }
      set {
        body_ = value;
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.File;
      }
    }

    /// <summary>Field number for the "blob" field.</summary>
    public const int BlobFieldNumber = 12;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Thalamus.Blob Blob {
      get { return bodyCase_ == BodyOneofCase.Blob ? (global::Thalamus.Blob) body_ : null; }
      set {
        body_ = value;
        bodyCase_ = value == null ? BodyOneofCase.None : BodyOneofCase.Blob;
      }
    }

    /// <summary>Field number for the "time" field.</summary>
    public const int TimeFieldNumber = 4;
    /// <summary>
    /// Zero is the default and counts as absent. A zero time is not written, is not mixed into the
    /// hash, and does not overwrite a value in MergeFrom.
    /// </summary>
    private ulong time_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    /// <summary>Field number for the "node" field.</summary>
    public const int NodeFieldNumber = 5;
    /// <summary>
    /// Starts empty rather than null, so the Node.Length checks elsewhere never meet null. An empty
    /// string is the absent value and is never written.
    /// </summary>
    private string node_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Node {
      get { return node_; }
      set {
        // Null is rejected with an exception by the protobuf precondition check, which keeps the
        // field non-null for every later Length check.
        node_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "seq" field.</summary>
    public const int SeqFieldNumber = 11;
    /// <summary>
    /// As with time_, zero means absent. Its field number is 11, so it is written after File and
    /// before Blob.
    /// </summary>
    private ulong seq_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Seq {
      get { return seq_; }
      set {
        seq_ = value;
      }
    }

    /// <summary>
    /// Holds the single active body message, typed as object. The getters trust only bodyCase_ to
    /// decide which type it is.
    /// </summary>
    private object body_;
    /// <summary>Enum of possible cases for the "body" oneof.</summary>
    public enum BodyOneofCase {
      /// <summary>
      /// Each case value equals the field number of its member, and None (0) means no member is
      /// set. Numbers 4, 5 and 11 are absent because they belong to Time, Node and Seq, which sit
      /// outside the oneof.
      /// </summary>
      None = 0,
      Analog = 1,
      Xsens = 2,
      Event = 3,
      Image = 6,
      Text = 7,
      Compressed = 8,
      Metadata = 9,
      File = 10,
      Blob = 12,
    }
    /// <summary>
    /// A new or cleared record has no body member.
    /// </summary>
    private BodyOneofCase bodyCase_ = BodyOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public BodyOneofCase BodyCase {
      get { return bodyCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearBody() {
      // Both fields are reset together so they stay consistent. Clearing body_ also drops the
      // reference to the old payload.
      bodyCase_ = BodyOneofCase.None;
      body_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The 'as' cast turns a null argument or one of another type into null, which the typed
      // overload reports as unequal.
      return Equals(other as StorageRecord);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(StorageRecord other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Each typed getter returns null unless its case is active, so pairs of inactive members
      // compare equal as null against null and only the active member decides. object.Equals hands
      // that comparison to the message's own Equals.
      if (!object.Equals(Analog, other.Analog)) return false;
      if (!object.Equals(Xsens, other.Xsens)) return false;
      if (!object.Equals(Event, other.Event)) return false;
      if (!object.Equals(Image, other.Image)) return false;
      if (!object.Equals(Text, other.Text)) return false;
      if (!object.Equals(Compressed, other.Compressed)) return false;
      if (!object.Equals(Metadata, other.Metadata)) return false;
      if (!object.Equals(File, other.File)) return false;
      if (!object.Equals(Blob, other.Blob)) return false;
      if (Time != other.Time) return false;
      if (Node != other.Node) return false;
      if (Seq != other.Seq) return false;
      if (BodyCase != other.BodyCase) return false;
      // The two-argument Equals here is the static object.Equals, so two null unknown-field sets
      // match and otherwise UnknownFieldSet equality decides.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each set field, covering the fields Equals compares,
      // so equal records get equal hashes. Default scalars are skipped, matching the absent rule
      // used in serialization.
      int hash = 1;
      if (bodyCase_ == BodyOneofCase.Analog) hash ^= Analog.GetHashCode();
      if (bodyCase_ == BodyOneofCase.Xsens) hash ^= Xsens.GetHashCode();
      if (bodyCase_ == BodyOneofCase.Event) hash ^= Event.GetHashCode();
      if (bodyCase_ == BodyOneofCase.Image) hash ^= Image.GetHashCode();
      if (bodyCase_ == BodyOneofCase.Text) hash ^= Text.GetHashCode();
      if (bodyCase_ == BodyOneofCase.Compressed) hash ^= Compressed.GetHashCode();
      if (bodyCase_ == BodyOneofCase.Metadata) hash ^= Metadata.GetHashCode();
      if (bodyCase_ == BodyOneofCase.File) hash ^= File.GetHashCode();
      if (bodyCase_ == BodyOneofCase.Blob) hash ^= Blob.GetHashCode();
      if (Time != 0UL) hash ^= Time.GetHashCode();
      if (Node.Length != 0) hash ^= Node.GetHashCode();
      if (Seq != 0UL) hash ^= Seq.GetHashCode();
      // The case number itself is mixed in as well; a record whose body case is Image XORs in 6.
      hash ^= (int) bodyCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces a JSON view of the record for diagnostics, which the DebuggerDisplay attribute on
      // the class also shows.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the output stream, which calls back into InternalWriteTo below through
      // IBufferMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left three bits, ORed with the wire type. Analog is
      // field 1 with length-delimited type 2, giving 1*8+2 = 10; Time is field 4 with varint type
      // 0, giving 32.
      if (bodyCase_ == BodyOneofCase.Analog) {
        output.WriteRawTag(10);
        output.WriteMessage(Analog);
      }
      if (bodyCase_ == BodyOneofCase.Xsens) {
        output.WriteRawTag(18);
        output.WriteMessage(Xsens);
      }
      if (bodyCase_ == BodyOneofCase.Event) {
        output.WriteRawTag(26);
        output.WriteMessage(Event);
      }
      // Fields go out in field-number order, which places Time and Node (4 and 5) between Event
      // (3) and Image (6). A zero Time and an empty Node are skipped.
      if (Time != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(Time);
      }
      if (Node.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Node);
      }
      if (bodyCase_ == BodyOneofCase.Image) {
        output.WriteRawTag(50);
        output.WriteMessage(Image);
      }
      if (bodyCase_ == BodyOneofCase.Text) {
        output.WriteRawTag(58);
        output.WriteMessage(Text);
      }
      if (bodyCase_ == BodyOneofCase.Compressed) {
        output.WriteRawTag(66);
        output.WriteMessage(Compressed);
      }
      if (bodyCase_ == BodyOneofCase.Metadata) {
        output.WriteRawTag(74);
        output.WriteMessage(Metadata);
      }
      if (bodyCase_ == BodyOneofCase.File) {
        output.WriteRawTag(82);
        output.WriteMessage(File);
      }
      // Seq is field 11 as a varint: 11*8+0 = 88, written between File (10) and Blob (12).
      if (Seq != 0UL) {
        output.WriteRawTag(88);
        output.WriteUInt64(Seq);
      }
      if (bodyCase_ == BodyOneofCase.Blob) {
        // Blob is field 12, length-delimited: 12*8+2 = 98.
        output.WriteRawTag(98);
        output.WriteMessage(Blob);
      }
      if (_unknownFields != null) {
        // Unknown fields go last, after every known field.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // The total must equal the bytes InternalWriteTo produces. The terms are summed in a
      // different order than they are written, but the total is the same.
      int size = 0;
      if (bodyCase_ == BodyOneofCase.Analog) {
        // The leading 1 is the tag byte; every field number here is below 16, so each tag fits in
        // one varint byte. ComputeMessageSize adds the length prefix and the nested message bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Analog);
      }
      if (bodyCase_ == BodyOneofCase.Xsens) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Xsens);
      }
      if (bodyCase_ == BodyOneofCase.Event) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Event);
      }
      if (bodyCase_ == BodyOneofCase.Image) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Image);
      }
      if (bodyCase_ == BodyOneofCase.Text) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Text);
      }
      if (bodyCase_ == BodyOneofCase.Compressed) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Compressed);
      }
      if (bodyCase_ == BodyOneofCase.Metadata) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Metadata);
      }
      if (bodyCase_ == BodyOneofCase.File) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(File);
      }
      if (bodyCase_ == BodyOneofCase.Blob) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Blob);
      }
      if (Time != 0UL) {
        // For example, a Time of 300 needs a 2-byte varint, so this adds 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Time);
      }
      if (Node.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes of the string.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Node);
      }
      if (Seq != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Seq);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(StorageRecord other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // Scalars from the other record overwrite only when they are non-default, so a merge cannot
      // reset a set value back to zero or empty.
      if (other.Time != 0UL) {
        Time = other.Time;
      }
      if (other.Node.Length != 0) {
        Node = other.Node;
      }
      if (other.Seq != 0UL) {
        Seq = other.Seq;
      }
      // If this record already holds the same body member, the other's member is merged into it in
      // place. If it holds a different case or none, the getter returns null, a new empty instance
      // replaces the body, and the other's member is merged into that. Merging an Event into a
      // record that holds an Image leaves only the Event.
      switch (other.BodyCase) {
        case BodyOneofCase.Analog:
          if (Analog == null) {
            Analog = new global::Thalamus.AnalogResponse();
          }
          Analog.MergeFrom(other.Analog);
          break;
        case BodyOneofCase.Xsens:
          if (Xsens == null) {
            Xsens = new global::Thalamus.XsensResponse();
          }
          Xsens.MergeFrom(other.Xsens);
          break;
        case BodyOneofCase.Event:
          if (Event == null) {
            Event = new global::Thalamus.Event();
          }
          Event.MergeFrom(other.Event);
          break;
        case BodyOneofCase.Image:
          if (Image == null) {
            Image = new global::Thalamus.Image();
          }
          Image.MergeFrom(other.Image);
          break;
        case BodyOneofCase.Text:
          if (Text == null) {
            Text = new global::Thalamus.Text();
          }
          Text.MergeFrom(other.Text);
          break;
        case BodyOneofCase.Compressed:
          if (Compressed == null) {
            Compressed = new global::Thalamus.Compressed();
          }
          Compressed.MergeFrom(other.Compressed);
          break;
        case BodyOneofCase.Metadata:
          if (Metadata == null) {
            Metadata = new global::Thalamus.Metadata();
          }
          Metadata.MergeFrom(other.Metadata);
          break;
        case BodyOneofCase.File:
          if (File == null) {
            File = new global::Thalamus.File();
          }
          File.MergeFrom(other.File);
          break;
        case BodyOneofCase.Blob:
          if (Blob == null) {
            Blob = new global::Thalamus.Blob();
          }
          Blob.MergeFrom(other.Blob);
          break;
      }

      // Unknown fields from both records are combined instead of replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads until the stream ends, through InternalMergeFrom. Fields already set here are merged
      // with or overwritten by what is read; they are not cleared first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Each tag uses the same
      // field-number-and-wire-type encoding as writing.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is stored in the unknown fields instead of being rejected. This
            // includes a known field number that arrives with a different wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            global::Thalamus.AnalogResponse subBuilder = new global::Thalamus.AnalogResponse();
            // The new instance is first filled from the current Analog, but only if Analog is
            // already active, and then the input is merged on top. So repeated occurrences of
            // field 1 merge together, while a different body case read earlier is discarded.
            if (bodyCase_ == BodyOneofCase.Analog) {
              subBuilder.MergeFrom(Analog);
            }
            input.ReadMessage(subBuilder);
            // Assigning through the setter switches the case to Analog and replaces any other body
            // read before it, so the last oneof member on the wire wins.
            Analog = subBuilder;
            break;
          }
          case 18: {
            global::Thalamus.XsensResponse subBuilder = new global::Thalamus.XsensResponse();
            if (bodyCase_ == BodyOneofCase.Xsens) {
              subBuilder.MergeFrom(Xsens);
            }
            input.ReadMessage(subBuilder);
            Xsens = subBuilder;
            break;
          }
          case 26: {
            global::Thalamus.Event subBuilder = new global::Thalamus.Event();
            if (bodyCase_ == BodyOneofCase.Event) {
              subBuilder.MergeFrom(Event);
            }
            input.ReadMessage(subBuilder);
            Event = subBuilder;
            break;
          }
          case 32: {
            // A later occurrence overwrites an earlier one, and a Time of 0 read from the wire is
            // stored as 0.
            Time = input.ReadUInt64();
            break;
          }
          case 42: {
            // ReadString yields a string, never null, so the setter's null check passes for parsed
            // input.
            Node = input.ReadString();
            break;
          }
          case 50: {
            global::Thalamus.Image subBuilder = new global::Thalamus.Image();
            if (bodyCase_ == BodyOneofCase.Image) {
              subBuilder.MergeFrom(Image);
            }
            input.ReadMessage(subBuilder);
            Image = subBuilder;
            break;
          }
          case 58: {
            global::Thalamus.Text subBuilder = new global::Thalamus.Text();
            if (bodyCase_ == BodyOneofCase.Text) {
              subBuilder.MergeFrom(Text);
            }
            input.ReadMessage(subBuilder);
            Text = subBuilder;
            break;
          }
          case 66: {
            global::Thalamus.Compressed subBuilder = new global::Thalamus.Compressed();
            if (bodyCase_ == BodyOneofCase.Compressed) {
              subBuilder.MergeFrom(Compressed);
            }
            input.ReadMessage(subBuilder);
            Compressed = subBuilder;
            break;
          }
          case 74: {
            global::Thalamus.Metadata subBuilder = new global::Thalamus.Metadata();
            if (bodyCase_ == BodyOneofCase.Metadata) {
              subBuilder.MergeFrom(Metadata);
            }
            input.ReadMessage(subBuilder);
            Metadata = subBuilder;
            break;
          }
          case 82: {
            global::Thalamus.File subBuilder = new global::Thalamus.File();
            if (bodyCase_ == BodyOneofCase.File) {
              subBuilder.MergeFrom(File);
            }
            input.ReadMessage(subBuilder);
            File = subBuilder;
            break;
          }
          case 88: {
            // As with Time, the last Seq value on the wire wins.
            Seq = input.ReadUInt64();
            break;
          }
          case 98: {
            global::Thalamus.Blob subBuilder = new global::Thalamus.Blob();
            if (bodyCase_ == BodyOneofCase.Blob) {
              subBuilder.MergeFrom(Blob);
            }
            input.ReadMessage(subBuilder);
            // Blob follows the same rule as the other body members: it merges with an existing
            // Blob and replaces any other case.
            Blob = subBuilder;
            break;
          }
        }
      }
    }

  }
}

#endregion Designer generated code
