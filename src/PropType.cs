public enum PropType {
None, // 无
Vehicles = 1, // 载具
Superman = 2, // 超人
Star = 3, // 加分
Magnet = 4, // 磁铁
}
