/*
 * Holds one egg row: id, picture, touch count parsed as an integer, and reward text, read in that
 * column order.
 */
using UnityEngine;

public class Data_egg  {
    public Data_egg(string[] p)
    {
        int cursor = 0;
        id = p[cursor++];
        picture = p[cursor++];
        touchNum = int.Parse(p[cursor++]);
        reward = p[cursor++];
    }

    public string id
    {
        get;private set;
    }

    public string picture
    {
        get;private set;
    }
    public int touchNum
    {
        get;private set;
    }
    public string reward
    {
        get;private set;
    }
}
