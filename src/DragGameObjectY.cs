using UnityEngine;
using System.Collections;

/// <summary>
/// This is the Y counterpart of the X drag and follows the same rules on the vertical axis.
/// </summary>
public class DragGameObjectY : MonoBehaviour { // по оси Y
	
	public float fMinY, fMaxY;

	// метод установки MIN и МАХ позиции по оси Y
	public void SetMinMaxY(float _MinY, float _MaxY){
		// The limits hold 0 until this is set, which clamps Y to 0.
		fMinY = SizeControl.WorldPoint(new Vector3(0,_MinY)).y;
		fMaxY = SizeControl.WorldPoint(new Vector3(0,_MaxY)).y;
	}

	IEnumerator OnMouseDown(){
		// определит координаты камеры
		Vector3 scrSpace = Camera.main.WorldToScreenPoint(transform.position);
		// по координатам камеры определит отступ объекта от позиции при захвате
		Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(transform.position.x, Input.mousePosition.y, scrSpace.z));
		while (Input.GetMouseButton(0)){
			// пока мы едем в другие позиции, мы самостоятельно должны учитывать задний ход камеры (что бы объекты в углу не старались упасть за камеру)
			Vector3 curScreenSpace = new Vector3(transform.position.x, Input.mousePosition.y, scrSpace.z);
			// и определить отступ в реальный объект
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
			// если выходим за рамки, то устанавливаем граничную границу
			if (curPosition.y < fMinY){
			    curPosition.y = fMinY;
			}
			// This check comes after the lower one, so reversed limits always yield fMaxY.
			if (curPosition.y > fMaxY){
				curPosition.y = fMaxY;
			}
			// и постоянно устанавливать в трансфоме текущую позицию
			transform.position = curPosition;
			// The loop stops in the first frame the button is released.
			yield return null;
		}
	}
}
