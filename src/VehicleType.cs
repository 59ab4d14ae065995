/// <summary>
/// Three vehicle kinds; Car is zero, so an unset field means Car.
/// </summary>
public enum VehicleType
{
  Car,
  Bus,
  Truck
}
