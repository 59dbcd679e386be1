/// <summary>
/// Build indices of the gameplay scenes by level band, as PauseGameControll.ResetGame reloads
/// them: burger 3, cake shop 5, mexican 7, donut 9, subway 11, sushi 13, pizza 15, seafood 17,
/// ice cream 19 (the map is 2, and each restaurant's upgrade scene follows its gameplay scene: 4,
/// 6 ...). level161to200 keeps its name but covers the pizza levels 161-190.
/// </summary>
public enum EnumScene
{
    level1to15 = 3,
    level16to40 = 5,
    level41to70 = 7,
    level71to100 = 9,
    level101to130 = 11,
    level131to160 = 13,
    level161to200 = 15,
    level191to220 = 17,
    level221to250 = 19
}
