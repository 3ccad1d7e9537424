/*
 * Pairs a level number and name with an experience value, and orders entries by experience alone,
 * so a list of levels sorts ascending by the experience each needs.
 */
using System;

public class ExperienceLevel : IComparable<ExperienceLevel>
{
    public ExperienceLevel(int level, int experience,string levelName)
    {
        _level = level;
        _experience = experience;
        _levelName = levelName;
    }
    private int _level;

    public int Level
    {
        set { _level = value; }
        get { return _level; }
    }

    private int _experience;

    public int Experience
    {
        set { _experience = value; }
        get { return _experience; }
    }

    private string _levelName;
    public string LevelName
    {
        set { _levelName = value; }
        get { return _levelName; }
    }

    /// <summary>
    /// Level and LevelName play no part: two entries with equal Experience compare as 0. A null
    /// argument throws NullReferenceException.
    /// </summary>
    public int CompareTo(ExperienceLevel obj)
    {
        if (this.Experience > obj.Experience)
        {
            return 1;
        }
        if (this.Experience == obj.Experience)
        {
            return 0;
        }
        return -1;
    }

}
