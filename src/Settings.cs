/*
 * Keeps app preferences in a JSON file under the user's application data folder: Load falls back
 * to defaults on any failure, and Save creates the folder before writing.
 */
using System.IO;
using System.Text.Json;

namespace HronosTrack;

/// <summary>What we remember about ourselves — app preferences, not work data.</summary>
public sealed class Settings
{
    public string? LastFile   { get; set; }
    public string? SheetsUrl  { get; set; }

    static string FilePath => Path.Combine(System.Environment.GetFolderPath(
        System.Environment.SpecialFolder.ApplicationData), "HronosTrack", "settings.json");

    public static Settings Load()
    {
        // A missing file, bad JSON or a JSON null all yield default settings instead of throwing.
        try { return JsonSerializer.Deserialize<Settings>(File.ReadAllText(FilePath)) ?? new Settings(); }
        catch { return new Settings(); }
    }

    public void Save()
    {
        // Needed on first save, because Load never creates the folder.
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
    }
}
