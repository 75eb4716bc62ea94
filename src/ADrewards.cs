/*
 * Shows a reward pop-up that grants either 1 diamond or 100 coins, chosen from
 * MenuPlayerprefs.IsDiamondADReward when enable runs. enable sets the icon and amount, shows the
 * panel shrunk to 0.1 and starts the pop animation two frames' time later. The claim button adds
 * the reward, plays the animation backwards, and then disable hides the panel and returns the menu
 * UI state.
 */
using UnityEngine;

public class ADrewards : MonoBehaviour {

    public UIEventListener claimbtn;

    private GameObject objui;

    private bool isshow;

    public Animation scaleanima;

    private bool isDiamondFlag;

    public UISprite flagsp;

    public UILabel getnumlabel;
	
	void Start () {
        Debug.Log("!! ADrewards Start =========");
        claimbtn.onClick = OnClickclaimBtn;

        claimbtn.GetComponentInChildren<UILabel>().text = "完成";
    }

    /// <summary>
    /// 开启界面
    /// </summary>
    public void enable() {
        // The flag is cached here so that save_info grants the same currency the panel shows, even
        // if the preference changes while it is open.
        isDiamondFlag = MenuPlayerprefs.IsDiamondADReward;

        if (isDiamondFlag) {
            flagsp.spriteName = "GY_zuanShi_03";
            getnumlabel.text = "1";
        } else {
            flagsp.spriteName = "CZ_jinBi_02";
            getnumlabel.text = "100";
        }

        isshow = true;
        if (objui == null) {
            objui = gameObject;
        }
        UnityVersionUtil.SetActiveRecursive(objui,true);
        scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Invoke("playanima", Time.deltaTime * 2);
    }

    public void playanima() {
        scaleanima["PopWinAnimation"].time = 0;
        scaleanima["PopWinAnimation"].speed = 1;
        scaleanima.Play();
    }

    public void OnClickclaimBtn(GameObject btn) {
        // isshow is cleared on the first click and set again only by enable, so clicks during the
        // closing animation cannot add the reward twice.
        if (isshow == false) { return; }

        isshow = false;

        save_info();//保存货币信息

        MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);

        // Starting at the clip's end with speed -1 plays the pop animation in reverse, and disable
        // is invoked once that much time has passed.
        scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
        scaleanima["PopWinAnimation"].speed = -1;
        scaleanima.Play();
        Invoke("disable", scaleanima.clip.length);
    }

    /// <summary>
    /// 保存货币信息 更新显示
    /// </summary>
    public void save_info() {
        //保存货币信息
        if (isDiamondFlag) {
            MenuPlayerprefs.instance.AddDiamod(1,false);
        } else {
            MenuPlayerprefs.instance.AddMoney(100,false);
        }
    }

    public void disable() {
        scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        MenuBackController.instance.BackMenuUIstate();
        NGUITools.SetActive(objui, false);
    }
}
