/*
 * Serializable tree of places: Nearby holds cities, each city holds areas and each area holds
 * landmarks. Area's ID and Name start as null, while the other string fields start empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Nearby : Object
{
    public List<city> listcity = new List<city>();

}

[Serializable]

public class city
{
    public string ID = string.Empty;
    public string Name = string.Empty;

    public List<Area> listArea = new List<Area>();

}
[Serializable]
public class Area
{
    public string ID;
    public string Name;

    public List<landmark> listlandmark = new List<landmark>();

}
[Serializable]
public class landmark
{
    public string ID = string.Empty;
    public string Name = string.Empty;
}
