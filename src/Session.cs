using System;
using System.Text.Json.Serialization;

namespace HronosTrack;

/// <summary>One stretch of work, as Store signs and keeps it.</summary>
public sealed class Session
{
    public Guid           Id         { get; set; } = Guid.NewGuid();
    // DateTimeOffset keeps its offset through a Save and Load, so the signed text stays the same.
    public DateTimeOffset Start      { get; set; }
    public DateTimeOffset End        { get; set; }
    public int            Seconds    { get; set; }
    public int            Keystrokes { get; set; }
    public int            Clicks     { get; set; }
    public string         Hash       { get; set; } = "";

    // Verify works this out again on every load, so it is never stored.
    [JsonIgnore] public bool Flagged { get; set; }
}
