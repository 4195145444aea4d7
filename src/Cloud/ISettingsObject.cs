namespace peldador.Cloud
{
    /// <summary>
    /// A settings value, read as the type asked for, or a table of settings by key.
    /// </summary>
    public interface ISettingsObject
    {
        int GetAsInt();
        string GetAsString();
        float GetAsFloat();
        double GetAsDouble();
        bool GetAsBool();
        ISettingsObject this[string key] { get; }
    }
}
