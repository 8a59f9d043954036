using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageSelectUI : MonoBehaviour
{

    public UICenterOnChild center;

    public SpringPanel spring;

	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	}

    public void OpenShop()
    {
#if !UNITY_EDITOR
        if (!Net_ST.I.IsConnect())
        {
            return;
        }
#endif
        GameObject shopSource = Resources.Load<GameObject>("Prefabs/Ui_Popup/PopupShopLite");
        shopSource.layer = 5;
        Instantiate(shopSource, GameObject.FindGameObjectWithTag("PopupParent").transform, false);
    }

    public void init(int episode)
    {
        gameObject.SetActive(true);
        bool done = false;

        int mazeID = 1;
        for (int i = 0; i < 5; ++i)
        {
            Transform gridTransform = transform.FindChild("ScrollGrid").GetChild(i);
            for (int j = 0; j < 16; ++j)
            {
                Transform stageTransform = gridTransform.GetChild(j);
                StageSelect stage = stageTransform.GetComponent<StageSelect>();
                EpisodeInfo[] data = DataManager.Instance.episodeData.data;
                stage.SetMazeInfo(episode, mazeID);
                int star = data[episode - 1].star[mazeID - 1];
                if (star <= 0 && done == false)
                {
                    done = true;
                    spring.transform.localPosition = new Vector3(i * -960, -20f, 0);
                    spring.enabled = true;
                    center.enabled = true;
                    StartCoroutine(CenterObject(gridTransform));
                }
                ++mazeID;
            }
        }
        // 마지막 스테이지
        if (done == false)
        {
            spring.transform.localPosition = new Vector3(-3840f, -20f, 0f);
            spring.enabled = true;
            center.enabled = true;
            StartCoroutine(CenterObject(transform.FindChild("ScrollGrid").GetChild(4)));
        }


    }

    IEnumerator CenterObject(Transform trans)
    {
        while (true)
        {
            if (center.enabled == true && center.centeredObject != null)
            {
                center.CenterOn(trans);
                break;
            }
            yield return null;
        }
    }
    public void TurnOn()
    {
        gameObject.SetActive(true);
    }
    public void TurnOff()
    {
        gameObject.SetActive(false);
    }

    public void BackToEpisodeSelect()
    {
        GameManager.Instance.ShowEpisodeSelectUI(true);
        GameManager.Instance.ShowStageSelectUI(false);
    }
}
