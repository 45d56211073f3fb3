/*
 * Turns an empty GameObject into a UI control under a canvas. Each method copies the canvas layer,
 * parents the object to the canvas, adds the control with an Image as its target graphic, and adds
 * a child Text label that is centred, black and in the given font. The label is returned so
 * callers set its wording, and callers position the control themselves.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyExtensions
{
    public static class ButtonExtensions
    {
        public static Text CreateButton(this GameObject button, Canvas canvas, Font font)
        {
            button.layer = canvas.gameObject.layer;
            button.transform.SetParent(canvas.transform);
            Button buttonComponent = button.AddComponent<Button>();
            Image image = button.AddComponent<Image>();
            buttonComponent.targetGraphic = image;

            GameObject label = new GameObject("Text");
            Text text = label.AddComponent<Text>();
            label.transform.SetParent(button.transform);
            text.alignment =  TextAnchor.MiddleCenter;
            text.font = font;
            text.color = Color.black;

            return text;
        }

        public static Text CreateDropDown(this GameObject dropDown, Canvas canvas, Font font)
        {
            dropDown.layer = canvas.gameObject.layer;
            dropDown.transform.SetParent(canvas.transform);
            Dropdown dropDownComponent = dropDown.AddComponent<Dropdown>();
            Image image = dropDown.AddComponent<Image>();
            dropDownComponent.targetGraphic = image;

            GameObject label = new GameObject("Text");
            Text text = label.AddComponent<Text>();
            label.transform.SetParent(dropDown.transform);
            text.alignment = TextAnchor.MiddleCenter;
            text.font = font;
            text.color = Color.black;

            return text;
        }
    }
}
