/*
 * A contract for selectables in Rewired's ControlMapper UI. On top of ICancelHandler it adds a
 * sprite, a color and a trigger for a disabled-but-highlighted state, switches for automatic
 * navigation in each direction, and a CancelEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Rewired.UI.ControlMapper {
    public interface ICustomSelectable : ICancelHandler {

        Sprite disabledHighlightedSprite { get; set; }
        Color disabledHighlightedColor { get; set; }
        string disabledHighlightedTrigger { get; set; }

        bool autoNavUp { get; set; }
        bool autoNavDown { get; set; }
        bool autoNavLeft { get; set; }
        bool autoNavRight { get; set; }

        event UnityEngine.Events.UnityAction CancelEvent;
    }
}
