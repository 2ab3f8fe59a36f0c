using System;
using System.IO;
using HronosTrack;

// Usage: SECONDS KEYSTROKES CLICKS [FILE]. Without FILE it goes on in the last file used.
var settings = Settings.Load();
// A full path, so that LastFile still finds the file from another folder.
var path = Path.GetFullPath(args.Length > 3 ? args[3] : settings.LastFile ?? Store.DefaultPath);
var file = Store.Load(path);

var end = DateTimeOffset.Now;
var seconds = int.Parse(args[0]);
Store.Append(file, new Session { Start = end.AddSeconds(-seconds), End = end, Seconds = seconds,
                                 Keystrokes = int.Parse(args[1]), Clicks = int.Parse(args[2]) });
Store.Save(path, file);
settings.LastFile = path;
settings.Save();

foreach (var s in file.Sessions)
    Console.WriteLine($"{s.Start:o} {s.Seconds}s {s.Keystrokes} keys {s.Clicks} clicks{(s.Flagged ? " FLAGGED" : "")}");
Console.WriteLine($"{path}: {file.Sessions.Count} sessions, {Store.Verify(file)} flagged");
