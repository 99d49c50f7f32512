/*
 * Draws a score of up to two digits by putting one digit sprite on each slot object and blanking
 * any unused slots; the sprite array is indexed by digit value.
 */
using UnityEngine;

public class ShowText : MonoBehaviour {

    public static void SetScore (int _value, GameObject[] _go_numbers   ,Sprite[] _numbers ) { 

        _value = Mathf.Clamp(_value, 0, 99);
        // Clamping to 0..99 and then padding always gives two characters, e.g. 7 becomes "07" and
        // 150 becomes "99".
        char[] _arr_value = _value.ToString().PadLeft(2,'0').ToCharArray ();
        // With fewer than two slots, only the leading digits of the unpadded value are kept, e.g.
        // 42 on one slot shows "4".
        if(_arr_value.Length > _go_numbers.Length) { _arr_value = _value.ToString().Substring(0,_go_numbers.Length).ToCharArray() ;}
        for(int i = 0 ; i < _arr_value.Length ; i++){

            int _num = int.Parse(_arr_value[i].ToString()) ;
             _go_numbers[i].GetComponent<SpriteRenderer>().sprite = _numbers[_num];

        }
        for(int i = _arr_value.Length ; i < _go_numbers.Length ; i++) {
            _go_numbers[i].GetComponent<SpriteRenderer>().sprite = null;
        }
    }
}
