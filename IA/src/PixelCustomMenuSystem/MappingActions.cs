/*
 * Defines an InControl action set whose constructor creates every PlayerAction field by
 * reflection, using each field's own name as the action name, so adding a field is enough to add
 * an action.
 */
using InControl;
using System.Linq;

namespace PixelCustomMenuSystem {
  
    public class MappingActions : PlayerActionSet {
        public PlayerAction leftNavigation;
        public PlayerAction rightNavigation;
        public PlayerAction downNavigation;
        public PlayerAction upNavigation;
        public PlayerAction defaultAction;
        public PlayerAction back;
        public PlayerAction triangle;
        public PlayerAction square;
        public PlayerAction R3;
        public PlayerAction rotateRight;
        public PlayerAction rotateLeft;
        public PlayerAction rightPanelNavigation;
        public PlayerAction leftPanelNavigation;
        public PlayerAction rightSecondaryPanelNavigation;
        public PlayerAction leftSecondaryPanelNavigation;
        public PlayerAction pause;
        public PlayerAction selectedPlayer1;
        public PlayerAction selectedPlayer2;
        public PlayerAction selectedPlayer3;
        public PlayerAction selectedPlayer4;

        public MappingActions() {
            // GetFields with no binding flags returns only public fields, so a new action field
            // must be public to be picked up and created here.
            var fields = typeof(MappingActions).GetFields().Where(x => x.FieldType == typeof(PlayerAction)).ToArray();

            for (int i = 0; i < fields.Length; i++) {
                fields[i].SetValue(this, CreatePlayerAction(fields[i].Name));
            }
        }
    }
}
