/*
 * Plain data shapes that BannerManager fills from downloaded JSON. A BannerData holds named
 * sheets, each sheet holds banner entries looked up by banner_id, and a BannerDates entry gives
 * one time window with the path of the banner set for it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BannerSheet
{
    public string name = string.Empty;
    public List<BannerParam> list = new List<BannerParam>();

    public string Name
    {
        get { return name; }
    }

    public BannerParam GetParam( int idx )
    {
        // List.Find returns null when no entry has this ID, so callers get null instead of an
        // exception.
        return list.Find( rhs => rhs.ID == idx );
    }
}

public class BannerParam
{
    public int banner_id;
    public string image_id;
    public string title;
    public string dates;
    public int use;
    public string linkType;
    public string param;
    public string description;

    public int ID
    {
        get { return banner_id; }
    }
}

public class BannerData
{
    public List<BannerSheet> sheets = new List<BannerSheet>();

    public BannerSheet GetSheet( int idx )
    {
        return sheets[idx];
    }
    /// <summary>
    /// Matches the exact Name and returns null when no sheet has it, unlike the index overload,
    /// which throws when the index is out of range.
    /// </summary>
    public BannerSheet GetSheet( string sheetName )
    {
        return sheets.Find( rhs => rhs.Name.Equals( sheetName ) );
    }
}

public class BannerDates
{
    public int id;
    public DateTime startDates;
    public DateTime endDates;
    public string path;
}
