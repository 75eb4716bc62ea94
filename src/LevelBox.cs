//关卡宝箱 (MenuDataController.levelboxdata: no file reads its rows)
[System.Serializable]
public class LevelBox {
}
