/*
 * Draws the in-game HUD with immediate-mode GUI while the game is unpaused: the level number, five
 * inventory boxes, a centre crosshair and action hints. Awake builds all the styles and two
 * half-transparent 1x1 textures once, since OnGUI can run several times per frame. Hints depend on
 * which selection Game holds, checked in the order collectable, device, exit.
 */
using UnityEngine;

public class ScriptHud : MonoBehaviour
{
    private GUIStyle actionFontStyle;
    private GUIStyle crosshairFontStyle;
    private GUIStyle crosshairFontStyleHover;
    private GUIStyle hudFontStyle;
    private GUIStyle hudMajorFontStyle;
    private GUIStyle itemFontStyle;

    private Texture2D textureHudActive;
    private Texture2D textureHudInactive;

    private float textYOffset;

    private void Awake()
    {
        actionFontStyle = new GUIStyle();
        actionFontStyle.fontSize = 10;
        actionFontStyle.fontStyle = FontStyle.Normal;
        actionFontStyle.normal.textColor = Color.white;
        actionFontStyle.alignment = TextAnchor.MiddleCenter;

        crosshairFontStyle = new GUIStyle();
        crosshairFontStyle.fontSize = 10;
        crosshairFontStyle.fontStyle = FontStyle.Bold;
        crosshairFontStyle.normal.textColor = Color.white;
        crosshairFontStyle.alignment = TextAnchor.MiddleCenter;

        crosshairFontStyleHover = new GUIStyle();
        crosshairFontStyleHover.fontSize = 14;
        crosshairFontStyleHover.fontStyle = FontStyle.Bold;
        crosshairFontStyleHover.normal.textColor = Color.cyan;
        crosshairFontStyleHover.alignment = TextAnchor.MiddleCenter;

        hudFontStyle = new GUIStyle();
        hudFontStyle.fontSize = 14;
        hudFontStyle.fontStyle = FontStyle.Bold;
        hudFontStyle.normal.textColor = Color.white;

        hudMajorFontStyle = new GUIStyle();
        hudMajorFontStyle.fontSize = 24;
        hudMajorFontStyle.fontStyle = FontStyle.Bold;
        hudMajorFontStyle.normal.textColor = Color.white;

        itemFontStyle = new GUIStyle();
        itemFontStyle.fontSize = 14;
        itemFontStyle.fontStyle = FontStyle.Bold;
        itemFontStyle.normal.textColor = Color.black;
        itemFontStyle.alignment = TextAnchor.MiddleCenter;

        // A single pixel stretched over a box gives a flat tinted background.
        textureHudActive = new Texture2D(1, 1);
        textureHudActive.SetPixel(0, 0, new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, 0.5f));
        textureHudActive.Apply();

        textureHudInactive = new Texture2D(1, 1);
        textureHudInactive.SetPixel(0, 0, new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f));
        textureHudInactive.Apply();
    }

    private void OnGUI()
    {
        if (!Game.Stats.isPaused)
        {
            RenderLevelNumber();
            RenderInventoryBoxes();
            RenderCrosshair();
            RenderActionText();
        }
    }

    private void RenderLevelNumber()
    {
        GUI.Label(new Rect(20, 20, Screen.width, hudFontStyle.fontSize), string.Format("LEVEL {0}", Game.Stats.runningLevel), hudFontStyle);
    }

    private void RenderInventoryBoxes()
    {
        // With fontSize 14, boxes are 24 pixels tall and sit 20 pixels above the bottom edge. They
        // step 80 pixels right, leaving 20-pixel gaps between the 60-pixel boxes.
        int height = itemFontStyle.fontSize + 10;
        int y = Screen.height - 20 - height;

        float x = 20;
        for (int i = 0; i < Game.Stats.itemSlots.Length; i++)
        {
            Rect frame = new Rect(x, y, 60, height);
            // This changes the shared GUI.skin box background, so each box sets it again before
            // drawing; the selected slot gets the yellow texture.
            GUI.skin.box.normal.background = i == Game.player.inventorySlot ? textureHudActive : textureHudInactive;
            GUI.Box(frame, GUIContent.none);

            Rect label = new Rect(x + 5, y + 5, 50, height - 10);
            string text;
            switch (Game.Stats.itemSlots[i])
            {
                case ItemType.None:
                    text = "";
                    break;

                case ItemType.Pill:
                    text = "PILL";
                    break;

                case ItemType.Valve:
                    text = "VALVE";
                    break;

                case ItemType.Battery:
                    text = "BATTERY";
                    break;

                default:
                    text = "?";
                    break;
            }

            GUI.Label(label, text, itemFontStyle);
            x += 80;
        }

        // Placed above the boxes, with a 10-pixel gap plus one line of HUD text.
        GUI.Label(new Rect(20, Screen.height - 20 - height - 10 - hudFontStyle.fontSize, 360, 1), "INVENTORY", hudFontStyle);
    }

    private void RenderCrosshair()
    {
        if (Game.HasPlayer)
        {
            // A full-screen rect with middle-centre alignment centres the dot; the dot turns
            // larger and cyan while a collectable is selected.
            Rect rect = new Rect(0, 0, Screen.width, Screen.height);
            GUIStyle fontStyle = Game.collectableObject == null ? crosshairFontStyle : crosshairFontStyleHover;
            GUI.Label(rect, "●", fontStyle);
        }
    }

    private void RenderActionText()
    {
        // Reset on each call so the hint lines stack afresh in every GUI pass.
        textYOffset = 0;

        if (Game.HasPlayer)
        {
            if (Game.HasSelectedCollectableObject)
            {
                DrawActionText("[E] PICK UP");
            }
            else if (Game.HasSelectedDeviceObject)
            {
                ScriptDevice interactiveDevice = Game.deviceObject.GetComponent<ScriptDevice>();
                if (interactiveDevice != null)
                {
                    if (interactiveDevice.CanInteract())
                    {
                        DrawActionText("[E] INTERACT / USE");
                    }
                    else
                    {
                        DrawActionText("DAMAGED!");
                    }
                }

                // The repair hint is checked separately, so a device can show both an interact or
                // damaged line and a repair line.
                if (interactiveDevice != null && interactiveDevice.CanRepair())
                {
                    DrawActionText(interactiveDevice.hasItemAffixed ? "[Left Mouse] REMOVE ITEM" : "[Left Mouse] REPAIR");
                }
            }
            else if (Game.HasSelectedExitObject)
            {
                DrawActionText("[E] USE EXIT");
            }
        }
    }

    private void DrawActionText(string text)
    {
        // Lines start 10 pixels plus half a line below the screen centre, and each call moves the
        // next line two line heights lower.
        float offsetY = (Screen.height / 2) + (actionFontStyle.lineHeight / 2) + 10 + textYOffset;
        GUI.Label(new Rect(0, offsetY, Screen.width, actionFontStyle.lineHeight), text, actionFontStyle);

        textYOffset += actionFontStyle.lineHeight * 2;
    }
}
