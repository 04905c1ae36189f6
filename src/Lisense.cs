namespace NSFtoEMLConverter
{
    /// <summary>The licence the program runs under; Plan names its plan.</summary>
    public class Lisense
    {
        public string Plan;
    }

    /// <summary>Start-up settings handed to the settings dialog.</summary>
    public class InitSetting
    {
    }
}
