/*
 * Drives one spinning reel. Start builds a randomly ordered column of gem copies 50 units apart,
 * and once isBeginRoll is set, FixedUpdate scrolls them down, wrapping each gem back to the top,
 * while the speed falls. At speed 3 a random target gem is chosen and detectionGem is renamed
 * after it, and the reel keeps turning until the target reaches its stop window. Reels with
 * oneselfId 2 and 3 wait for the reel in sma to report oneselfStop, so the reels stop in the order
 * 1, 2, 3.
 */
using UnityEngine;

public class SlotMachineAni : MonoBehaviour
{
    //是否开始滚动
    public bool isBeginRoll = false;
    //滚动的速度
    private float speed = 12;
    //是否转动
    private bool isRoll = true;
    //动画
    public AnimationClip aniClip;
    //要滚动的宝石
    public GameObject[] gems;
    //检测的宝石
    public ChangeNameCollide detectionGem;
    //当前的
    private GameObject[] curGems;
    //用来滚动的
    public GameObject[] moveGems;
    //是否停止
    private bool isStop;
    //滚动结束后选中的
    public int isSureId;
    //我自己的id
    public int oneselfId;
    //我自己是否停住
    public bool oneselfStop;
    //上一个
    public SlotMachineAni sma;
    private float wrapRemainder;
    void Start()
    {
        moveGems = new GameObject[gems.Length];
        curGems = new GameObject[gems.Length];
        int len = gems.Length;
        int k = 0;
        // Shuffle: each pass takes a random gem from the first len entries, which are the ones not
        // yet taken, and moves it to the end. curGems ends up in a random order of all gems, and
        // gems is reordered to match it.
        for (int i = 0; i < gems.Length; i++)
        {
            int id = Random.Range(0, len);
            curGems[k] = gems[id];
            k++;
            len--;
            GameObject temp = gems[id];
            for ( int j = id; j < gems.Length - 1 ; j ++ ) 
            {
                gems[j] = gems[j + 1] ; 
            }
            gems[gems.Length - 1] = temp ;
        }
        for (int i = 0; i < k; i++)
        {
            moveGems[i] = (GameObject)Instantiate(curGems[i]);
            moveGems[i].name = curGems[i].name;
            moveGems[i].AddComponent<Animation>();
            moveGems[i].animation.AddClip(aniClip, "RewardGem");
            // The copies stack upward 50 units apart above the reel, 10 units further on z.
            moveGems[i].transform.position = transform.position + new Vector3(0, i * 50, 10f);
            moveGems[i].transform.parent = transform;
        }
    }
    void FixedUpdate()
    {
        if (!isBeginRoll)
        {
            return;
        }
        //滚动
        if (isRoll)
        {
            // Speed drops 0.06 per fixed step, so it goes from 12 to 3 in about 150 steps.
            speed -= 0.06f;
            if (speed <= 3f)
            {
                isSureId = Random.Range(0, gems.Length);
                detectionGem.ChangeMyName("Detection_" + moveGems[isSureId].name);
                isRoll = false;
            }
            for (int i = 0; i < gems.Length; i++)
            {
                moveGems[i].transform.Translate(-Vector3.up * speed);
                // A gem at or below y -50 jumps to 250 plus y modulo 50, which is zero or negative
                // in C#, so a gem at -52 goes to 248. The 300-unit jump keeps the 50-unit spacing
                // when there are six gems.
                if (moveGems[i].transform.position.y <= -50)
                {
                    wrapRemainder = moveGems[i].transform.position.y % 50;
                    Vector3 temp = moveGems[i].transform.position;
                    moveGems[i].transform.position = new Vector3(temp.x, 250f + wrapRemainder, temp.z);
                }
            }
        }
        //停止
        else
        {
            speed = 3f;
            //让自己先转动起来
            for (int i = 0; i < gems.Length; i++)
            {
                moveGems[i].transform.Translate(-Vector3.up * speed);
                if (moveGems[i].transform.position.y <= -50)
                {
                    wrapRemainder = moveGems[i].transform.position.y % 50;
                    Vector3 temp = moveGems[i].transform.position;
                    moveGems[i].transform.position = new Vector3(temp.x, 250f + wrapRemainder, temp.z);
                }
            }
            if (oneselfId == 1)
            {
                //选中的宝石移到停止位置时停止滚动
                if (moveGems[isSureId].transform.position.y < transform.position.y + speed + 0.5f)
                {
                    if (moveGems[isSureId].transform.position.y > transform.position.y)
                    {
                        moveGems[isSureId].transform.position = new Vector3(moveGems[isSureId].transform.position.x, 129.5f, moveGems[isSureId].transform.position.z);
                        speed = 12f;
                        isRoll = true;
                        isBeginRoll = false;
                        oneselfStop = true;
                    }
                }
            }
            else if (oneselfId == 2)
            {
                // This reel waits until the previous reel has stopped, then clears that reel's
                // flag.
                if (sma.oneselfStop)
                {
                    if (moveGems[isSureId].transform.position.y < transform.position.y + speed + 0.5f)
                    {
                        if (moveGems[isSureId].transform.position.y > transform.position.y)
                        {
                            moveGems[isSureId].transform.position = new Vector3(moveGems[isSureId].transform.position.x, 129.5f, moveGems[isSureId].transform.position.z);
                            speed = 12f;
                            isRoll = true;
                            isBeginRoll = false;
                            sma.oneselfStop = false;
                            oneselfStop = true;
                        }
                    }
                }
            }
            else if (oneselfId == 3)
            {
                // The third reel clears the second reel's flag but does not set its own
                // oneselfStop.
                if (sma.oneselfStop)
                {
                    if (moveGems[isSureId].transform.position.y < transform.position.y + speed + 0.5f)
                    {
                        if (moveGems[isSureId].transform.position.y > transform.position.y)
                        {
                            moveGems[isSureId].transform.position = new Vector3(moveGems[isSureId].transform.position.x, 129.5f, moveGems[isSureId].transform.position.z);
                            speed = 12f;
                            isRoll = true;
                            isBeginRoll = false;
                            sma.oneselfStop = false;
                        }
                    }
                }
            }
        }
    }
}
