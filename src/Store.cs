using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace HronosTrack;

/// <summary>
/// The .hrtrack file. Sessions are only ever appended, and every entry is
/// chained to the one before it with an HMAC — so editing or removing an
/// old session breaks the chain, and Verify says so out loud.
///
/// The key is fixed and the code is open, which is exactly the point:
/// this is not security.
/// </summary>
public static class Store
{
    /// <summary>
    /// Every stored hash depends on these bytes, so changing them flags every session already
    /// saved.
    /// </summary>
    static readonly byte[] Key = Encoding.UTF8.GetBytes("hronos-track/v1/only-real-time");

    static readonly JsonSerializerOptions Json = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
    };

    public static string DefaultPath =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                     "Hronos Track", "My time.hrtrack");

    public static HrFile Load(string path)
    {
        if (!File.Exists(path)) return new HrFile();
        var f = JsonSerializer.Deserialize<HrFile>(File.ReadAllText(path), Json) ?? new HrFile();
        if (f.Format != "hrtrack") throw new InvalidDataException("Not a Hronos Track file.");
        // Tampered sessions are only flagged, never rejected, so the file still loads.
        Verify(f);
        return f;
    }

    public static void Save(string path, HrFile file)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        var tmp = path + ".tmp";
        // Writing to a side file and then moving it over the target leaves the previous file whole
        // if the write fails.
        File.WriteAllText(tmp, JsonSerializer.Serialize(file, Json));
        File.Move(tmp, path, true);
    }

    /// <summary>Stamp the session onto the end of the chain and keep it.</summary>
    public static void Append(HrFile file, Session s)
    {
        // An empty previous hash starts the chain, and Verify starts from the same empty string,
        // so the two must agree.
        s.Hash = Sign(file.Sessions.Count > 0 ? file.Sessions[^1].Hash : "", s);
        file.Sessions.Add(s);
    }

    /// <summary>Walk the chain; any session whose hash no longer matches is
    /// flagged rather than silently believed. Returns how many it found.</summary>
    public static int Verify(HrFile file)
    {
        var prev = "";
        foreach (var s in file.Sessions)
        {
            // prev takes the stored hash, not a recomputed one, so an edited session flags only
            // itself, while a removed one flags the session after it.
            s.Flagged = Sign(prev, s) != s.Hash;
            prev = s.Hash;
        }
        return file.Sessions.Count(s => s.Flagged);
    }

    static string Sign(string prev, Session s)
    {
        // Changing these fields or their order alters every hash and flags all existing sessions.
        var body = $"{prev}|{s.Id}|{s.Start:o}|{s.End:o}|{s.Seconds}|{s.Keystrokes}|{s.Clicks}";
        return Convert.ToHexString(HMACSHA256.HashData(Key, Encoding.UTF8.GetBytes(body))).ToLowerInvariant();
    }
}
