using UnityEngine;

public class color : MonoBehaviour
{
    public Color PlayerColor;
    public static color ColorInstance { get; private set; }
    private void Awake()
    {
        // Only the first instance survives scene loads; any later copy destroys itself, so one
        // shared colour holder remains.
        if (ColorInstance == null)
        {
            ColorInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        PlayerColor.a = 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
