public enum AchievementType {
OneBureauKillSmallMonster = 1, // 一局杀死多少小怪
OneBureauKillMiddleMonster, // 一局杀死多少中怪
OneBureauKillBigMonster, // 一局杀死多少大怪

CumulativeKillSmallMonster, // 累积杀死多少小怪
CumulativeKillMiddleMonster, // 累积杀死多少中怪
CumulativeKillBigMonster, // 累积杀死多大怪

OneBureauGetMoney, // 一局拿多少金钱
CumulativeGetMoney, // 累积拿多少金钱

CumulativePickupFraction, // 累积拿多少分值道具
CumulativePickupSprint, // 累积获得多少冲刺道具
CumulativePickupFlyingShoes, // 累积获得多少飞鞋道具
CumulativePickupInvincible, // 累积获得多少无敌道具
CumulativePickupBox, // 累积获得多少宝箱道具

CumulativeUseOpeningRush, // 累积使用多少开局冲刺
CumulativeUseProtection, // 累积使用多少保护罩
CumulativeUseRelayRace, // 累积使用多少接力冲刺
CumulativeUseDeadRocket, // 累积发射多少死亡火箭

CumulativeAttackCount // 累积行程多长距离
}
