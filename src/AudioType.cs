//声音 (Menu_BG is music, the rest are sounds)
public enum AudioType
{
	Menu_BG,
	UI_BTN,
	UI_BTN1,
	UI_BUY,
	UI_pophit,
	UI_getmoney,
	UI_getdiamond,
	UI_equiped,
	openbox,
	UI_star,
	UI_gameover_suc,
	UI_gameover_fail
}
