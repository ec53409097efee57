/*
 * Fills one vertical segment of the level with randomly placed candies, coins, props, obstacles or
 * jump platforms, and deactivates the segment once its lowest child marker is above the CameraTop
 * marker. Awake works out the screen edges in world units and a six-cell row spacing, then places
 * two candies, one above and one below the segment origin. GenerateSpace picks a spawner from the
 * object's tag and a type code. The gold, fence and prop spawners also place a candy on the far
 * side of the item, at least 2.4 units away.
 */
using UnityEngine;
using System.Collections;

public class SpacePlatform : MonoBehaviour
{
    private Transform myLowestPosition; //当前场景最低的那个控制节点
    private Transform cameraTop; //摄影机顶部的控制节点

    private float leftBeside; //屏幕最左侧，世界坐标位置
    private float rightBeside; // 屏幕最右侧，世界坐标位置
    private float candySpacing; //最左与最右平均分成sections_X份后，每份的长度

    private int sections_X = 6; //一行糖果的个数，把屏幕横向平均分成几份

    // Use this for initialization
    // Awake, so the edges and spacing are set when GenerateSpace is called right after Instantiate.
    void Awake()
    {
        cameraTop = GameObject.FindWithTag("CameraTop").transform;

        myLowestPosition = this.transform.FindChild("TheLowestPosition");

        leftBeside = Camera.main.ScreenToWorldPoint(Vector3.zero).x;//屏幕左侧边界
        rightBeside = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;//屏幕右侧边界

        // 1.4 units are held back as a 0.7 margin on each side, matching the +0.7 in
        // InstantiateCandy; a screen 10 units wide gives (10 - 1.4) / 6 ≈ 1.43 per cell.
        candySpacing = (rightBeside - leftBeside - 1.4f) / sections_X; //横向的分割间隔

        LayOutSpacePattern();
    }

    // Update is called once per frame
    void Update()
    {
        // The segment is deactivated, not destroyed, and Unity stops calling Update on it from
        // then on.
        if (myLowestPosition.position.y > cameraTop.position.y)
        {
            this.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// For candy segments, "CAD" spawns a candy and any other value a jump platform. For prop
    /// segments, "FT" picks a random fruit and any other value is the prop prefab name. For fence
    /// segments, type is the obstacle prefab name. Gold segments ignore it, and a tag matching none
    /// of the four spawns nothing.
    /// </summary>
    public void GenerateSpace(string type) {
        if (this.gameObject.CompareTag("SpaceCandy")) {
            if (type == "CAD") {
                StartCoroutine(InstantiateCandy(SelectCircularAndMoonCandy(), 0));
            }
            else {
                StartCoroutine(InstantiateJumpPlatform(0));
            }
        }
        else if (this.gameObject.CompareTag("SpaceGold")) {
            StartCoroutine(InstantiateGold());
        }
        else if (this.gameObject.CompareTag("SpaceProps")) {
            if (type == "FT") {
                string[] PropsNames = { "Cherry","Kiwi","Lemon","Strawberry" };
                // The integer Random.Range excludes its upper bound, so 0 to 4 yields an index
                // from 0 to 3, covering all four names.
                StartCoroutine(InstantiateProps(PropsNames[Random.Range(0, 4)], 0));
            }
            else {
                StartCoroutine(InstantiateProps(type, 0));
            }
        }
        else if (this.gameObject.CompareTag("SpaceFence")) {
            StartCoroutine(InstantiateFences(type));
        }
        
    }

    void LayOutSpacePattern()
    {
        StartCoroutine(InstantiateCandy(SelectCircularAndMoonCandy(), Random.Range(3f, 6f)));
        StartCoroutine(InstantiateCandy(SelectCircularAndMoonCandy(), Random.Range(-5f, -2f)));
    }


    IEnumerator InstantiateCandy(string candyPath, float position_y)
    {
        int j = Random.Range(0, sections_X + 1); //每行随机显示一个糖果，存在的概率是（sections_X / (sections_X + 1)）
        GameObject gamecandy = Instantiate(Resources.Load(candyPath), Vector3.zero, Quaternion.identity) as GameObject;
        gamecandy.transform.parent = this.transform;
        // j runs from 0 to sections_X inclusive, giving seven slots from leftBeside + 0.7 up to
        // rightBeside - 0.7.
        gamecandy.transform.localPosition = new Vector3(leftBeside + 0.7f + candySpacing * j, position_y, 0);
        yield return null;
    }

    IEnumerator InstantiateJumpPlatform(float position_y) {
        // An integer from -30 to 30 times 0.12 gives a local x from -3.6 to 3.6 in 0.12 steps.
        int jumpPlatform_n = Random.Range(-30, 31);
        float jumpPlatform_x = jumpPlatform_n * 0.12f;

        GameObject simplejumpPlatform = Instantiate(Resources.Load("CircularMoonCandy/JumpPlatform_" + Random.Range(1, 4).ToString()), Vector3.zero, Quaternion.identity) as GameObject;
        simplejumpPlatform.transform.parent = this.transform;
        simplejumpPlatform.transform.localPosition = new Vector3(jumpPlatform_x, position_y, 0);
        yield return null;
    }


    IEnumerator InstantiateGold()
    {
        int coin_n = Random.Range(-30, 31);
        float coin_x = coin_n * 0.12f;
        int candy_n;
        // The candy is kept at least 20 steps (2.4 units) from the coin, on the opposite side. For
        // coin_n = -10 the range is 10..30. For coin_n = 5 it is -30..-15, since the upper bound
        // -14 is exclusive. The range never empties for any coin_n from -30 to 30.
        if (coin_n <= 0)
        {
            candy_n = Random.Range(coin_n + 20, +31);
        }
        else
        {
            candy_n = Random.Range(-30, coin_n - 19);
        }
        float candy_x = candy_n * 0.12f;

        GameObject goldobj = Instantiate(Resources.Load("CircularMoonCandy/GoldCoin"), Vector3.zero, Quaternion.identity) as GameObject;
        goldobj.transform.parent = this.transform;
        goldobj.transform.localPosition = new Vector3(coin_x, 0, 0);

        GameObject candy = Instantiate(Resources.Load(SelectCircularAndMoonCandy()), Vector3.zero, Quaternion.identity) as GameObject;
        candy.transform.parent = this.transform;
        candy.transform.localPosition = new Vector3(candy_x, 0, 0);

        yield return null;
    }

    IEnumerator InstantiateFences(string fenceName) {
        int obstacle_n = Random.Range(-30, 31);
        float obstacle_x = obstacle_n * 0.12f;
        int candy_n;
        // Same 20-step separation rule as InstantiateGold, here between the obstacle and its
        // candy.
        if (obstacle_n <= 0)
        {
            candy_n = Random.Range(obstacle_n + 20, +31);
        }
        else
        {
            candy_n = Random.Range(-30, obstacle_n - 19);
        }
        float candy_x = candy_n * 0.12f;

        GameObject simpleObstacles = Instantiate(Resources.Load("Obstacles/"+ fenceName), Vector3.zero, Quaternion.identity) as GameObject;
        simpleObstacles.transform.parent = this.transform;
        simpleObstacles.transform.localPosition = new Vector3(obstacle_x, 0, 0);

        GameObject candy = Instantiate(Resources.Load(SelectCircularAndMoonCandy()), Vector3.zero, Quaternion.identity) as GameObject;
        candy.transform.parent = this.transform;
        candy.transform.localPosition = new Vector3(candy_x, 0, 0);

        yield return null;
    }

    IEnumerator InstantiateProps(string propsName, float position_Y) {
        int props_n = Random.Range(-30, 31);
        float props_x = props_n * 0.12f;

        int candy_n;
        if (props_n <= 0)
        {
            candy_n = Random.Range(props_n + 20, +31);
        }
        else
        {
            candy_n = Random.Range(-30, props_n - 19);
        }
        float candy_x = candy_n * 0.12f;

        GameObject simpleprops = Instantiate(Resources.Load("Props/" + propsName), Vector3.zero, Quaternion.identity) as GameObject;
        simpleprops.transform.parent = this.transform;
        // Only the candy is moved to position_Y and the prop always sits at local y 0;
        // GenerateSpace passes 0 in both of its calls.
        simpleprops.transform.localPosition = new Vector3(props_x, 0, 0);

        GameObject candy = Instantiate(Resources.Load(SelectCircularAndMoonCandy()), Vector3.zero, Quaternion.identity) as GameObject;
        candy.transform.parent = this.transform;
        candy.transform.localPosition = new Vector3(candy_x, position_Y, 0);

        yield return null;
    }

    string SelectCircularAndMoonCandy() {
        string candyPath = "CircularMoonCandy/";
        // There is a three-in-four chance of one of CircularCandy_1 to CircularCandy_4 (Range(1,
        // 5) excludes 5) and a one-in-four chance of MoonCandy.
        if (Random.Range(0,4) != 0) {
            candyPath += ("CircularCandy_" + Random.Range(1, 5).ToString());
        }
        else {
            candyPath += "MoonCandy";
        }

        return candyPath;
    }
}
