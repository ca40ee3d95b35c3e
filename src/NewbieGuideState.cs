public enum NewbieGuideState {
    None = 0, // 无新手引导
    Start = 1, // 开始新手引导
    BuyProp = 2, // 购买道具新手引导
    StartGame = 3, // 开始游戏引导
    Gameing = 4, // 开始游戏2
    MonstersAppear = 5, // 怪物出现引导
    SkillFull = 6, // 技能满引导
    GameOver = 7, // 游戏结束引导
    GameOverBackMain = 8 // 结束返回主界面
}
