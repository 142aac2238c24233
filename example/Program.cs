using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Does the script host's part: creates both scripts, then plays each typed line as something the
/// player does, raising Tick on both once per 16 ms frame of game time while the line lasts, and
/// prints the calls the scripts made during it and where the player stands.
/// </summary>
public static class Program
{
    private static Vehicle lastVehicle;

    public static void Main()
    {
        Script[] scripts = { new FunctionalCampers(), new CampRadarFix() };
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int first = Function.Calls.Count;
            if (!Play(line, scripts))
            {
                Console.WriteLine("unknown command: " + line);
                continue;
            }
            foreach (string call in Function.Calls.Skip(first).Select(c => c.ToString()).Distinct())
            {
                Console.WriteLine(call);
            }
            Ped player = Game.Player.Character;
            Console.WriteLine("player at " + player.Position + " health " + player.Health + "/" + player.MaxHealth +
                              (player.IsInVehicle() ? " in " + player.CurrentVehicle.Model : " on foot"));
        }
    }

    /// <summary>
    /// Plays one line: drive MODEL, at X Y Z, hold KEY MS, wait MS or wreck. Returns false for any
    /// other line, which changes nothing.
    /// </summary>
    public static bool Play(string line, Script[] scripts)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        Ped player = Game.Player.Character;
        switch (words.FirstOrDefault())
        {
            case "drive" when words.Length == 2:
                lastVehicle = World.CreateVehicle(new Model(words[1]), new Vector3(-300f, -900f, 30f), 0f);
                player.CurrentVehicle = lastVehicle;
                Frames(16, scripts);
                return true;
            case "at" when numbers.Length == 3 && !numbers.Any(float.IsNaN):
                player.Position = new Vector3(numbers[0], numbers[1], numbers[2]);
                Frames(16, scripts);
                return true;
            case "hold" when words.Length == 3 && Enum.TryParse(words[1], true, out Keys key) && numbers[1] >= 0:
                Game.HeldKeys.Add(key);
                Frames((int)numbers[1], scripts);
                Game.HeldKeys.Clear();
                return true;
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                Frames((int)numbers[0], scripts);
                return true;
            case "wreck" when words.Length == 1 && lastVehicle != null:
                lastVehicle.Health = 0;
                Frames(16, scripts);
                return true;
        }
        return false;
    }

    private static void Frames(int ms, Script[] scripts)
    {
        for (int end = Game.GameTime + ms; Game.GameTime < end;)
        {
            Game.GameTime += 16;
            Game.LastFrameTime = 0.016f;
            foreach (Script script in scripts)
            {
                script.RaiseTick();
            }
        }
    }
}
