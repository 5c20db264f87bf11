namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// Battery reading for the monitor samples: the raw level and scale, and the level in percent.
    /// </summary>
    public class BatteryInfo
    {
        public int Level { get; set; }

        public int Scale { get; set; }

        public float BatteryLevel { get; set; }
    }
}
