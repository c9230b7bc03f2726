// Stands in for the ex2D plug-in's exAtlas: a sprite atlas asset (the art is not loaded).
using UnityEngine;

public class exAtlas : ScriptableObject
{
}
