/// <summary>
/// Holds one equipment piece's type, name and attack, keeping attack only in the form made by the
/// inherited Encode and reading it back through Decode.
/// </summary>
public class EquipmentData : EncryptionData {

       public enum EquipmentType {
              Weapon,
              Armor,
              Shoe,
       };


       public EquipmentType type;
       public string strName;
       private int iAttack;

       public int attack {
              get {
                     return Decode(iAttack);
              }
              set {
                     iAttack = Encode(value);
              }
       }
}
