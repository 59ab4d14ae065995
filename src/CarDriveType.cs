/// <summary>
/// Three drive layouts: front-wheel, rear-wheel or four-wheel drive.
/// </summary>
public enum CarDriveType
{
    FrontWheelDrive,
    RearWheelDrive,
    FourWheelDrive
}
