using UnityEngine;

/// <summary>
/// Reference type with public fields, so all holders see any change.
/// </summary>
public class Position
{
    // Class just contains an x, y, z coordinate

    public Position (double xIn, double yIn, double zIn)
    { 
        x = xIn;
        y = yIn;
        z = zIn;
    }

    public double x;
    public double y;
    public double z;
}
