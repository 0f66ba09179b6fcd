/*
 * Passes each value change of the Toggle on this object to the assigned TextManager as a QuestMan
 * call, using this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour
{
    Toggle tog;
    

    // Start is called before the first frame update
    void Start()
    {
        tog = gameObject.GetComponent<Toggle>();

        tog.onValueChanged.AddListener((bool isOn) => { toggleTrigger();  }  );
    }
    public TextManager TManager;
    public void toggleTrigger ()
    {
        TManager.SendMessage("QuestMan", name);

    }
}
