/*
 * Save a map's star list and read it back unchanged; a map never saved reads as level one open
 * with no stars (0) and the other 19 locked (-1).
 */
using System.Collections.Generic;
using Xunit;

public class LevelMapTests : GameTest
{
    [Fact]
    public void StarsRoundTripAndAMissingMapReadsAsLevelOneOpen()
    {
        var stars = new List<int> { 3, 2, 1, 0, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        PageLevelScript.SavePlayerPrefsMap(2, stars);
        Assert.Equal(stars, PageLevelScript.ReadPlayerPrefsMap(2));

        List<int> fresh = PageLevelScript.ReadPlayerPrefsMap(4);
        Assert.Equal(0, fresh[0]);
        Assert.All(fresh.GetRange(1, 19), s => Assert.Equal(-1, s));
    }
}
