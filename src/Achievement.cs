/*
 * Plain data holder for one achievement's fields, with no logic, so whatever fills it decides what
 * each value means.
 */
using UnityEngine;
using System;

public class Achievement 
{
    public string	ID;
    public int			 Type;
    public string 	Name;
    public int			 State;
    public string 	Description;
    public int			 CurrentSteps;
    public int			 TotalSteps;
    public string 	RevealedImageUri;
    public string 	UnlockedImageUri;
    public int			 FormattedCurrentSteps;
    public int			 FormattedTotalSteps; 
}
