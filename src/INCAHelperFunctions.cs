namespace Dorsavel.INCA.ExperimentEnvironment.ExpCfg.Shared
{
    /// <summary>
    /// The host program's functions that a message sent by INCAHelper calls.
    /// </summary>
    public enum INCAHelperFunctions
    {
        ON_ENDSMALLTALKDIALOG
    }
}
