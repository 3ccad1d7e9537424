/*
 * Checks RegeditOperator against a fresh prefs file. addNewKey fails if any given key already
 * exists, names that key in brackets and adds none of the set. A key that is missing reads as
 * "-1NULL". An empty name list returns null with an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("GlobalState")]
public class PrefsTests
{
    [Fact]
    public void Stored_keys_are_added_only_when_all_are_new_and_read_with_a_missing_marker()
    {
        EngineHost.Reset();
        // A unique file keeps keys stored by earlier runs out of the reads.
        EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        string error = null;
        Assert.True(RegeditOperator.addNewKey(new Dictionary<string, string> { { "a", "1" } }, ref error));
        Assert.False(RegeditOperator.addNewKey(new Dictionary<string, string> { { "b", "2" }, { "a", "3" } }, ref error));
        Assert.Contains("[a]", error);
        Dictionary<string, string> read = RegeditOperator.getKeysValue(new[] { "a", "b" }, ref error);
        Assert.Equal("1", read["a"]);
        Assert.Equal("-1NULL", read["b"]);
        Assert.Null(RegeditOperator.getKeysValue(new string[0], ref error));
        Assert.Equal("keyNames is empty!", error);
    }
}
