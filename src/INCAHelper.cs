using System;

namespace Dorsavel.INCA.ExperimentEnvironment.ExpCfg.Shared
{
    /// <summary>
    /// Hands messages to the host program that loaded the container. The host runs in the same
    /// process and subscribes to MessageToINCA.
    /// </summary>
    public static class INCAHelper
    {
        public static event Action<INCAHelperFunctions, string> MessageToINCA;

        public static void SendMessageToINCA(string Argument, INCAHelperFunctions Function)
        {
            // With no subscriber the message goes nowhere.
            MessageToINCA?.Invoke(Function, Argument);
        }
    }
}
