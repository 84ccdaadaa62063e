/*
 * Singleton camera rig that, once given a target, eases its own transform each frame so the target
 * sits at the viewport centre, using SmoothDamp with dampTime.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Camera cameraSelf;
    public float dampTime;

    public Transform target;

    private Vector3 velocity = Vector3.zero;

    private static CameraController instance;
    public static CameraController Instance
    {
        get
        {
            return instance;
        }
    }

    public bool follow;
    private int screen_height;
    private int spriteSize = 16; // Defined in the PPU of sprites

    /// <summary>
    /// A second instance destroys its own GameObject, leaving the first as Instance.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }

    void Start()
    {
    } 

    public void SetTarget(Transform t)
    {
        follow = true;
        target = t;
    }

    private void SetOrthographicSize()
    {
        screen_height = Screen.height;
        // Half the screen height in 16-pixel units, then divided by 12; e.g. 1080 px gives 33.75,
        // then 2.8125.
        cameraSelf.orthographicSize = (screen_height / (float)spriteSize) / 2;
        cameraSelf.orthographicSize /= 4;
        cameraSelf.orthographicSize /= 3;
    }


    // Update is called once per frame
    void Update()
    {
        if (target && follow)
        {            
            Vector3 point = cameraSelf.WorldToViewportPoint(target.position);
            // World offset between the target and the point under the viewport centre at the
            // target's depth; adding it to the camera position gives where the camera should be.
            Vector3 delta = target.position - cameraSelf.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
            Vector3 destination = transform.position + delta;
            // velocity persists across frames because SmoothDamp reads and updates it for
            // continuous easing.
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }
}
