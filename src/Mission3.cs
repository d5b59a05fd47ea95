using System;
using UnityEngine;

/* Subclase de Mission con los datos específicos a la mission3. 
Guarda 'part1Completed' para saber si se han completado los rooms y los aparatos por cada dia.
'dayType' se utiliza para identificar a la freqüència de uso que se está completando, entre 1 (días laborales) y 2 (fines de semana).
Además hay 2 booleanos para saber si una freqüència de uso ya se ha completado: 'day1Completed' y 'day2Completed'.
*/

[System.Serializable]
public class Mission3 : Mission {
	private bool part1Completed; 
		private int dayType;
		private bool day1Completed;
		private bool day2Completed;

	public Mission3(string name, string back, string back2, string icon) : base(){
		part1Completed = false;
		// 0 means no frequency has been chosen yet. Screens set 1 for weekdays or 2 for weekends,
		// matching Appliance.setUsage.
		dayType = 0;
		day1Completed = false;
		day2Completed = false;

		missName = name;
		back1 = back;
		this.back2 = back2;
		image = icon;
	}

	/* Setters y getters */

	public void setPart1Completed(bool c) {
		part1Completed = c;
	}

	public bool isPart1Completed() {
		return part1Completed;
	}

	public void setDayType(int d) {
		dayType = d;
	}

	public int getDayType() {
		return dayType;
	}

	public void setDayCompleted(bool c) {
		// The day that gets marked depends only on dayType. A dayType of 1 marks day 1, and any
		// other value, including 0, marks day 2.
		if(dayType == 1){
			day1Completed = true;
		}else{
			day2Completed = true;
		}
	}

	public bool getDayCompleted(int day) {
		if(day == 1){
			return day1Completed;
		}else{
			return day2Completed;
		}
	}
}
