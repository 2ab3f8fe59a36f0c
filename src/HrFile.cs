using System.Collections.Generic;

namespace HronosTrack;

/// <summary>What a .hrtrack file holds: its format tag and the chain of sessions.</summary>
public sealed class HrFile
{
    public string        Format   { get; set; } = "hrtrack";
    public List<Session> Sessions { get; set; } = new();
}
