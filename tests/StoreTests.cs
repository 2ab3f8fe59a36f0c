/*
 * Exercises Store's save and load round trip, its handling of missing and foreign files, and how
 * Verify flags sessions in a chain that Store.Append builds, with each test taking a fresh chain
 * from Chain.
 */
using System;
using System.IO;
using Xunit;

namespace HronosTrack;

public class StoreTests
{
    static readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

    static HrFile Chain(int n)
    {
        var f = new HrFile();
        for (var i = 0; i < n; i++)
            Store.Append(f, new Session { Start = DateTimeOffset.Now.AddHours(i), Seconds = 60, Keystrokes = i });
        return f;
    }

    [Fact]
    public void KeepsSessionsThroughSaveAndLoad()
    {
        // Nothing creates the new subfolder beforehand, so Save has to.
        var path = Path.Combine(Dir, "new", "t.hrtrack");
        Store.Save(path, Chain(2));
        var f = Store.Load(path);
        Assert.Equal(2, f.Sessions.Count);
        Assert.DoesNotContain(f.Sessions, s => s.Flagged);
        Assert.False(File.Exists(path + ".tmp"));
    }

    [Fact]
    public void LoadsMissingAsEmptyAndRefusesOtherFormats()
    {
        Assert.Empty(Store.Load(Path.Combine(Dir, "none.hrtrack")).Sessions);
        var path = Path.Combine(Dir, "other.json");
        Directory.CreateDirectory(Dir);
        File.WriteAllText(path, "{\"format\":\"other\"}");
        Assert.Throws<InvalidDataException>(() => Store.Load(path));
    }

    [Fact]
    public void VerifyFlagsAnEditedSessionAndTheOneAfterARemovedOne()
    {
        var f = Chain(3);
        // Editing session 1 flags only that session, while sessions 0 and 2 still check out.
        f.Sessions[1].Keystrokes++;
        Assert.Equal(1, Store.Verify(f));
        Assert.Equal(new[] { false, true, false }, f.Sessions.ConvertAll(s => s.Flagged));

        f = Chain(3);
        // The old third session now sits at index 1 and gets flagged.
        f.Sessions.RemoveAt(1);
        Assert.Equal(1, Store.Verify(f));
        Assert.True(f.Sessions[1].Flagged);
    }
}
