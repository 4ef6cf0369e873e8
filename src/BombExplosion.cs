using UnityEngine;
using UnityEngine.SceneManagement;

////////////////////////// 当たり判定 //////////////////////////////
public class BombExplosion : MonoBehaviour
{
    //ExplosionのObjectFlash
    public GameObject bomb;
    // Start is called before the first frame update

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //衝突検知（車）
    private void OnTriggerEnter(Collider cl)
    {

        // Logs every entering object's tag, not just vehicles.
        print(cl.gameObject.tag);
        //Carマーカーにぶつかった時に爆発のアニメーションを実行する
        if (cl.gameObject.tag == "vehicle")
        {


            //ジャンプフラグON
            ChangingCameraPos.jumpflag = true;
            bomb.SetActive(true);
            // Needs a ResponingScript on this same GameObject; isFlashed marks the pickup as set
            // off.
            GetComponent<ResponingScript>().isFlashed = true;

        }

    }

    private void OnDisable()
    {


    }

}
