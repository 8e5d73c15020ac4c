namespace InfosRadarsAndroid
{
    /// <summary>
    /// The categories that a new incident is posted with (HomePageActivity), highest last.
    /// </summary>
    public enum EnumIncidentCategory
    {
        POLICE_AREA = 1,
        CHECKPOINT_TIME = 2,
        ENFORCEMENT_LOCATION = 3,
        ROAD_CONSTRUCTION = 4
    }
}
