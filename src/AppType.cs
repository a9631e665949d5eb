namespace TKCApp
{
    // Rodzaj aplikacji, której dotyczy zadanie lub sekcja
    public enum AppType
    {
        /// <summary>
        /// GetExternalApps treats All as every application; no ExerciseData section uses it.
        /// </summary>
        All,
        Word,
        Excel,
        Outlook,
        Browser,
        Explorer
    }
}
