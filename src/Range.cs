namespace HronosTrack;

/// <summary>Which stretch of time a report covers.</summary>
public enum Range { ThisWeek, LastWeek, ThisMonth, LastMonth, All }
