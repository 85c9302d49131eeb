/*
 * Protobuf contract whose field numbers 1 and 2 fix the wire format; renumbering them breaks data
 * already serialized.
 */
using ProtoBuf;

namespace Welvidex.Opentree.Application;

[ProtoContract]
public class ExpandTreeNodeRequest
{
    [ProtoMember(1)]
    public long InstanceId { get; set; }

    [ProtoMember(2)]
    public long FolderId { get; set; }
}
