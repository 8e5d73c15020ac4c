namespace InfosRadarsAndroid
{
    /// <summary>
    /// The ServiceResultType codes that the web services answer.
    /// </summary>
    public enum ServiceResultType
    {
        Success = 1,
        EmailNotVerified = 402
    }
}
