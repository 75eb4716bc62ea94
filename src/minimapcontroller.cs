/*
 * Draws a rotating minimap: world x/z positions of the player and of enemy or friendly units are
 * turned into icon offsets inside a sector of fixed radius. findlist_init must run first to fill
 * the icon lists from minimapObj's children, and initinfo must supply the player transform before
 * Update or any show call runs. Update turns the map to follow the player's heading and eases the
 * view range with altitude. Callers then place each unit's icon by type and index every time they
 * call fri_show_flag, show_flag or show_taskflag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 小地图控制相关
/// </summary>
public class minimapcontroller : MonoBehaviour {

    public static minimapcontroller instance;

    /// <summary>
    /// 小地图根Tra
    /// </summary>
    public Transform minimapObj;

    /// <summary>
    /// 玩家飞机Tra，用于取得朝向，位置等
    /// </summary>
    public Transform playerTra;

    /// <summary>
    /// 玩家飞机Y方向旋转角度
    /// </summary>
    private float playerYangle;

    /// <summary>
    /// 显示范围的半径
    /// </summary>
    public float showDis;

    /// <summary>
    /// 以显示内容为准 扇形背景略大
    /// </summary>
    private float radius;

    /// <summary>
    /// 显示范围的扇形
    /// </summary>
    public UISprite sector;

    /// <summary>
    /// 坐标容器
    /// </summary>
    private Vector3 playervc3;
    /// <summary>
    /// playervc3, calvc3 and dir are scratch vectors shared by all the show methods. Each call
    /// overwrites them, so they hold nothing between calls.
    /// </summary>
    private Vector3 calvc3;
    private Vector3 dir;

    /// <summary>
    /// 飞机标记图标
    /// </summary>
    public List<Transform> planeflag;

    /// <summary>
    /// 船只标记图标
    /// </summary>
    public List<Transform> shipflag;

    /// <summary>
    /// 建筑标记图标
    /// </summary>
    public List<Transform> building;

    /// <summary>
    /// 友方飞机标记图标
    /// </summary>
    public List<Transform> planeflag_fri;

    /// <summary>
    /// 友方船只标记图标
    /// </summary>
    public List<Transform> shipflag_fri;

    /// <summary>
    /// 友方建筑标记图标
    /// </summary>
    public List<Transform> building_fri;

    /// <summary>
    /// 目标标记物
    /// </summary>
    public Transform task_desflag;

    /// <summary>
    /// Dead units and the hidden task marker are parked at this point instead of being deactivated.
    /// </summary>
    private Vector3 disappearpos = new Vector3(1000,1000,0);

    void Awake() {
        if (instance == null) {
            instance = this;
        }
    }

    /// <summary>
    /// Lists are cleared first, so calling this again rebuilds them instead of adding duplicates.
    /// Children are sorted by exact name only, and any other name is skipped. Within a list, the
    /// order follows the sibling order, which is the index callers pass to the show methods.
    /// </summary>
    public void findlist_init() {
        building.Clear();
        shipflag.Clear();
        planeflag.Clear();
        building_fri.Clear();
        shipflag_fri.Clear();
        planeflag_fri.Clear();
        foreach (Transform tra in minimapObj) {
            switch (tra.name) {
                case "building":
                    building.Add(tra);
                    break;
                case "building_fri":
                    building_fri.Add(tra);
                    break;
                case "planeflag":
                    planeflag.Add(tra);
                    break;
                case "planeflag_fri":
                    planeflag_fri.Add(tra);
                    break;
                case "shipflag":
                    shipflag.Add(tra);
                    break;
                case "shipflag_fri":
                    shipflag_fri.Add(tra);
                    break;
                default:
                    break;
            }
        }
    }

    void Start () {
        // Icons land at most this far from the centre. For example, a sector 100 wide gives a
        // radius of 47, which keeps icons 3 units inside the edge.
        radius = sector.localSize.x / 2 - 3;
	}

    /// <summary>
    /// 传递角色Tra信息
    /// </summary>
    /// <param name="tra"></param>
    public void initinfo(Transform tra) {
        playerTra = tra;
    }
	
	void Update () {
        // The map's z rotation is eased toward the player's yaw at a rate of deltaTime*8.
        // LerpAngle takes the short way across 0/360, so a heading change from 350 to 10 turns 20
        // degrees, not 340.
        playerYangle = playerTra.eulerAngles.y;

        minimapObj.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(minimapObj.localEulerAngles.z, playerYangle,
            Time.deltaTime * 8));

        // Above a height of 1000 the range eases toward 3000; otherwise it eases toward 2000.
        // Icons therefore drift inward as the player climbs, because the same world distance
        // becomes a smaller fraction of showDis.
        if(playerTra.position.y > 1000) {
            showDis = Mathf.Lerp(showDis, 3000, Time.deltaTime*2);
        } else {
            showDis = Mathf.Lerp(showDis, 2000, Time.deltaTime*2);
        }
    }

    /// <summary>
    /// 处理友方显示逻辑
    /// </summary>
    public void fri_show_flag(AI_TYPE type,Vector3 pos,float Yangle,int index,bool isdie = false) {
        //取得坐标信息
        playervc3 = new Vector3(playerTra.position.x, playerTra.position.z, 0);
        calvc3 = new Vector3(pos.x, pos.z, 0);

        // Death handling needs no distance check, and the method returns before any positioning.
        if (isdie) {
            switch (type) {
                case AI_TYPE.aiplane:
                    planeflag_fri[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.aiship:
                    shipflag_fri[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.building:
                    building_fri[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.smallbuild:
                    building_fri[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.aibunker:
                    building_fri[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.aihgtw:
                    building_fri[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.aiboss:
                    building_fri[index].transform.localPosition = disappearpos;
                    break;
                default:
                    break;
            }
            return;
        }

        //在范围之内正常显示
        if (Vector3.Distance(playervc3, calvc3) < showDis) {
            // Inside the range, the offset is scaled so its length is below 1. For example, with
            // showDis 2000, a unit 1000 units east gives dir (0.5,0,0) and, with radius 47, an
            // icon about 23.5 from the centre.
            dir = (calvc3 - playervc3) / showDis;
        }
        else {
            // Outside the range, the offset is normalized to length 1, so the icon is pinned to
            // the sector edge in the unit's direction.
            dir = (calvc3 - playervc3).normalized;
        }

        // Every building-like type shares building_fri, so index must count across those types
        // together. Only planes and ships get a heading: 180 on Y and the given angle on Z.
        switch (type) {
            case AI_TYPE.aiplane:
                planeflag_fri[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                planeflag_fri[index].transform.localEulerAngles = new Vector3(0,180,Yangle);
                break;
            case AI_TYPE.aiship:
                shipflag_fri[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                shipflag_fri[index].transform.localEulerAngles = new Vector3(0, 180, Yangle);
                break;
            case AI_TYPE.building:
                building_fri[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            case AI_TYPE.smallbuild:
                building_fri[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            case AI_TYPE.aibunker:
                building_fri[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            case AI_TYPE.aihgtw:
                building_fri[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            case AI_TYPE.aiboss:
                building_fri[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 处理显示逻辑
    /// </summary>
    public void show_flag(AI_TYPE type,Vector3 pos,float Yangle,int index,bool isdie=false) {
        //取得坐标信息
        playervc3 = new Vector3(playerTra.position.x, playerTra.position.z, 0);
        // Works the same as fri_show_flag but on the enemy lists. index must be in range for the
        // list of that type, or the list access throws.
        calvc3 = new Vector3(pos.x, pos.z, 0);

        if (isdie) {
            switch (type) {
                case AI_TYPE.aiplane:
                    planeflag[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.aiship:
                    shipflag[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.building:
                    building[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.smallbuild:
                    building[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.aibunker:
                    building[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.aihgtw:
                    building[index].transform.localPosition = disappearpos;
                    break;
                case AI_TYPE.aiboss:
                    building[index].transform.localPosition = disappearpos;
                    break;
                default:
                    break;
            }
            return;
        }

        //在范围之内正常显示
        if (Vector3.Distance(playervc3, calvc3) < showDis) {
            // The same scaling applies as for friendly icons: a fraction of showDis inside the
            // range, and pinned to the edge beyond it.
            dir = (calvc3 - playervc3) / showDis;
        }
        else {
            dir = (calvc3 - playervc3).normalized;
        }

        switch (type) {
            case AI_TYPE.aiplane:
                planeflag[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                planeflag[index].transform.localEulerAngles = new Vector3(0, 180, Yangle);
                break;
            case AI_TYPE.aiship:
                shipflag[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                shipflag[index].transform.localEulerAngles = new Vector3(0, 180, Yangle);
                break;
            case AI_TYPE.building:
                building[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            case AI_TYPE.smallbuild:
                building[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            case AI_TYPE.aibunker:
                building[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            case AI_TYPE.aihgtw:
                building[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            case AI_TYPE.aiboss:
                building[index].transform.localPosition = dir * radius + minimapObj.localPosition;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示任务目标标记
    /// </summary>
    /// <param name="pos">目标地点</param>
    /// <param name="isshow">false不显示,true显示</param>
    public void show_taskflag(Vector3 pos,bool isshow) {
        playervc3 = new Vector3(playerTra.position.x, playerTra.position.z, 0);
        calvc3 = new Vector3(pos.x, pos.z, 0);

        // The marker is activated on each visible call and then positioned with the same in-range
        // and edge rules as the unit icons.
        if (isshow) {
            NGUITools.SetActive(task_desflag.gameObject,true);

            //在范围之内正常显示
            if (Vector3.Distance(playervc3, calvc3) < showDis) {
                dir = (calvc3 - playervc3) / showDis;
            }
            else {
                dir = (calvc3 - playervc3).normalized;
            }
            task_desflag.localPosition = dir * radius + minimapObj.localPosition;
        }
        else {
            // Hiding parks the marker at disappearpos and then deactivates it, so it stays at that
            // position until the next visible call moves it.
            task_desflag.localPosition = disappearpos;
            NGUITools.SetActive(task_desflag.gameObject,false);
        }
    }

    /// <summary>
    /// The shared instance is cleared only if it points to this component, so destroying a second
    /// copy leaves the first one registered.
    /// </summary>
    private void OnDestroy() {
        if(instance == this) {
            instance = null;
        }
    }
}
