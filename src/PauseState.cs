namespace StarterAssets
{
    /// <summary>
    /// Set by PauseMenu; the walking script stands still while it is true.
    /// </summary>
    public static class PauseState
    {
        public static bool IsPaused;
    }
}
