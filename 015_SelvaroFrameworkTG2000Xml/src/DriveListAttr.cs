/*
 * Enumerates 25 drive-list attributes with explicit values 0x0 to 0x18 in declaration order,
 * covering area and group, mode, temperatures, air direction and fan speed, item flags,
 * ventilation, schedule, control settings and sign indicators.
 */
namespace Selvaro.Framework.TG_2000.Xml
{
    public enum DriveListAttr
    {
        Area = 0x0,
        Group = 0x1,
        Drive = 0x2,
        Mode = 0x3,
        ModeStatus = 0x4,
        SetTemp = 0x5,
        InletTemp = 0x6,
        AirDirection = 0x7,
        FanSpeed = 0x8,
        RemoCon = 0x9,
        DriveItem = 0xA,
        ModeItem = 0xB,
        SetTempItem = 0xC,
        FilterItem = 0xD,
        CheckWaterItem = 0xE,
        Ventilation = 0xF,
        VentiDrive = 0x10,
        VentiFan = 0x11,
        Schedule = 0x12,
        EnergyControl = 0x13,
        SetbackControl = 0x14,
        FilterSign = 0x15,
        CheckWater = 0x16,
        ErrorSign = 0x17,
        TurnOff = 0x18
    }
}
