/*
 * Text that replaces its contents with the Localizator value for key at Start, unless key is
 * empty.
 */
using UnityEngine.UI;

public class LocalizedText : Text {
    public string key;
    void Start() {
        if (!key.Equals(string.Empty)) {
            this.text = Localizator.GetTextValue(key);
        }
    }
}
