/*
 * Holds a game entry keyed by a string ID, ordered by that ID's numeric value and counted equal
 * when the ID strings match.
 */
using System;

public class GameInfo : IComparable<GameInfo>, IEquatable<GameInfo>
{
    public GameInfo(string id, string name)
    {
        this.ID = id;
        this.Name = name;
    }

    /// <summary>
    /// 游戏ID
    /// </summary>
    public string ID { get; set; }

    /// <summary>
    /// 游戏名
    /// </summary>
    public string Name { get; set; }

    public int CompareTo(GameInfo other)
    {
        // Both IDs must parse as int, or int.Parse throws FormatException, so sorting a list that
        // holds a non-numeric ID fails.
        int ngame = int.Parse(this.ID);
        int ngameOhter = int.Parse(other.ID);
        if (ngame > ngameOhter)
        {
            return 1;
        }
        else if (ngame == ngameOhter)
        {
            return 0;
        }

        return -1;
    }


    public bool Equals(GameInfo other)
    {
        // Compares the raw strings, so "07" and "7" are unequal here even though CompareTo ranks
        // them as 0.
        return this.ID == other.ID;
    }
}
