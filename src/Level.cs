/*
 * Data for one level. The constructor sets only the name, expression and world number, so the
 * other fields keep their defaults of zero or false.
 */
using UnityEngine;
using System;

public class Level {
    public String levelName;
    public int starsCollected;
    public string levelExpression;
    public bool isPlayed,isCircle;
    public float rad,centreX,centreY;

    public int worldNum;
    public Level (String name,string expression,int worldN){
        levelName = name;
        levelExpression = expression;
        worldNum = worldN;
    }

    
}
