namespace SceneState
{
    /// <summary>
    /// Race phase of a Scene; SceneWin steers only in RACE and counts rewards down only in END.
    /// </summary>
    public enum STATUS
    {
        NONE,
        CREATE,
        RACE,
        SLOW,
        STOP,
        END,
    }
}
