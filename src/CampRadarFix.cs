/*
 * Each tick, passes false to one native call while the player is within 9 units of a fixed point,
 * and true elsewhere.
 */
using GTA;
using GTA.Math;
using GTA.Native;

public class CampRadarFix : Script
{
    public CampRadarFix()
    {
        Tick += OnTick;
        Interval = 1;
    }

    private void OnTick(object sender, System.EventArgs e)
    {
        // The comparison is strict, so exactly 9 units counts as outside.
        if (Game.Player.Character.Position.DistanceTo(new Vector3(152.61f, -1004.57f, -99.0f)) < 9.0f)
        {
            Function.Call((Hash)0xA0EBB943C300E693, false);
        }
        else
        {
            Function.Call((Hash)0xA0EBB943C300E693, true);
        }
    }
}
