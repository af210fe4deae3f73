using UnityEngine;
using System.Collections;

/// <summary>
/// Drags the object along X only; the other coordinates come from the screen-to-world conversion of
/// the drag point.
/// </summary>
public class DragGameObjectX : MonoBehaviour { // по оси X

	public float fMinX, fMaxX; // MIN и МАХ позиция
	
	// метод установки MIN и МАХ позиции по оси X
	public void SetMinMaxX(float _MinX, float _MaxX){
		// Until this is called, both limits stay 0, so any drag pins X at 0.
		fMinX = SizeControl.WorldPoint(new Vector3(_MinX,0)).x;
		fMaxX = SizeControl.WorldPoint(new Vector3(_MaxX,0)).x;
	}
	
	/// <summary>
	/// Unity runs this coroutine once per press; it lasts while the left button is held.
	/// </summary>
	IEnumerator OnMouseDown() {
		// определит координаты камеры
		Vector3 scrSpace = Camera.main.WorldToScreenPoint(transform.position);
		// по координатам камеры определит отступ объекта от позиции при захвате
		Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, transform.position.y, scrSpace.z));
		while (Input.GetMouseButton(0)){
			// пока мы едем в другие позиции, мы самостоятельно должны учитывать задний ход камеры (что бы объекты в углу не старались упасть за камеру)
			Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, transform.position.y, scrSpace.z);
			// и определить отступ в реальный объект
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
			// если выходим за рамки, то устанавливаем граничную границу
			if (curPosition.x < fMinX){
			    curPosition.x = fMinX;
			}
			// This check runs second, so if fMinX exceeds fMaxX, the result is always fMaxX.
			if (curPosition.x > fMaxX) {
				curPosition.x = fMaxX;
			}
			// и постоянно устанавливать в трансфоме текущую позицию
			transform.position = curPosition;
			// Waits one frame, so the position updates once per rendered frame.
			yield return null;
		}
	}
}
