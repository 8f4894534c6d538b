namespace ObsaLia.Models.MobileModels;

/// <summary>The owner dashboard's figures for one day.</summary>
public class MobilePeriodFigures
{
}

/// <summary>A user whose devices the device list can show.</summary>
public class MobileDeviceUser
{
}
