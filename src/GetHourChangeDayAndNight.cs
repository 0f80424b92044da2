using UnityEngine;
using System;

public class GetHourChangeDayAndNight {
	private static GetHourChangeDayAndNight instance;

	// si te pones un offset tendrás los mismos efectos en cualquier país

	// Caso de usarse el offset, se suma o se resta a la hora local 
	public float hourOffset;

	public GetHourChangeDayAndNight(){
		
	}

	public static GetHourChangeDayAndNight Instance{
		get{
			if (instance == null) {
				instance = new GetHourChangeDayAndNight ();
			}
			return instance;
		}
	}

	/// <summary>
	/// Returns the hour as hour plus minutes over 100, so 14:30 gives 14.3 and the offset is added
	/// afterwards.
	/// </summary>
	public float ActualHour(){
		int hora = DateTime.Now.Hour;
		int minutos = DateTime.Now.Minute;

		float numeroHora = (hora + (minutos / 100f));
		numeroHora = numeroHora + hourOffset;
		// Tratamos correcciones finales
		if (numeroHora < 0) {
			// CASO fuera del limite por abajo
			numeroHora = numeroHora + 24;
		}

		// Exactly 24 is kept as is, while 25.5 wraps to 1.5.
		if (numeroHora > 24) {
			// CASO fuera del limite por arriba
			numeroHora = numeroHora % 24;
		}

		return numeroHora;
	}

	private float HourOffset{
		get{
			return hourOffset;
		}
		set{
			hourOffset = value;
		}
	}

}
