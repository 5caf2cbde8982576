using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EditorTools;
using System;

/// <summary>
/// Writes match metrics as a chain of GET requests, one per table, with every value as a path
/// segment. Requests run one after another, each waiting for the previous one.
/// </summary>
public class AzureSQLMetrics : IMetrics
{
	//UNA COSA IMPORTANTE: Ya sé que seguramente sea la menos eficiente la forma en la que gestiono las url para guardar los datos, 
	//pero dada la forma que tenemos de formar las conexiones no tenía otra forma, puesto que a la url no se le pueden pasar Headers
	//siendo así la opción de POST inviable.
	private readonly string serviceAddress;

	/// <summary>serviceAddress: the metrics service's base address (scheme, host and port), from the settings.</summary>
	public AzureSQLMetrics(string serviceAddress){ this.serviceAddress = serviceAddress; }

	#region IMetrics implementation

	public void SaveMetrics(GeneralMetrics metrics, PlayerMetrics[] playerMetrics)
	{
		// This class is not a MonoBehaviour, so the upload coroutine is hosted by
		// MetricsController.Instance and stops if that object is destroyed.
		MetricsController.Instance.StartCoroutine(SaveMetricsAsync(metrics, playerMetrics));
	}
	#endregion

	#region Private methods
	public IEnumerator SaveMetricsAsync (GeneralMetrics general, PlayerMetrics[] players)
	{
		// Servicio para guardar las métricas de la tabla Game
		string gameString = serviceAddress + "/MetricsService.svc/SaveMetrics/"+ general.version + "/" + general.mode +  "/" +  general.type +  "/" +  general.arena +  "/" +  general.winner +  "/" +  general.finalHP1 +  "/" +  general.finalHP2 +  "/" + 
		                    general.initialHP + "/" +  general.serveMade + "/" +  general.serveScored +  "/" +  general.totalTime +  "/" +  general.streakMade +  "/" +  general.totalStreak + "/";

		EditorDebug.Log("Guardando Métricas Game. Espere...");
		WWW www = new WWW(gameString);
		// Yielding a WWW resumes the coroutine once the request finishes; error is null only on
		// success.
		yield return www;

		// Si no hay error en el guardado de las métricas, se comienza los de los jugadores
		if(www.error == null)
		{
			// The response is read as a JSON string holding the new game id, which ties every
			// player row to this match. A non-numeric value makes Convert.ToInt32 throw and ends
			// the coroutine, so no player rows are sent.
			JSONObject js = new JSONObject(www.text); 
			int gameId = Convert.ToInt32(js.str);
			// check is set once for the whole loop: after any failure, later players still send
			// their PlayerGame request, but every other table is skipped for them.
			bool check = true;

			// The player number in each URL is i + 1, so numbering starts at 1 in the order of the
			// players array. An empty array sends only the game row.
			for(int i=0; i < players.Length; i++)
			{
				// Servicio para guardar las métricas de la tabla PlayerGame
				string playerString = serviceAddress + "/MetricsService.svc/SavePlayerGameMetrics/" + gameId + "/" + (i+1) + "/" + 
					                  players[i].playerName + "/" + players[i].characterNumber + "/" + players[i].team + "/" + (players[i].winner?"1":"0") + "/" + 
									  players[i].matchmakingTime + "/";

				www = new WWW(playerString);
				yield return www;
				if(www.error != null)
				{
					EditorDebug.Log("Error Game Metrics for Player: " + (i+1) + " -> " + playerString);
					check = false;
				}

				// Servicio para guardar las métricas de la tabla PlayerComboMetrics
				if(check)
				{
					playerString = serviceAddress + "/MetricsService.svc/SavePlayerComboMetrics/" + gameId + "/" + (i+1) + "/" + 
						            players[i].blockComboMade + "/" + players[i].jumpComboMade + "/" + players[i].dashBlockComboMade + "/" + players[i].blockJumpComboMade + "/" + 
						            players[i].dashBlockJumpcomboMade + "/";

					www = new WWW(playerString);
					yield return www;
					if(www.error != null)
					{
						EditorDebug.Log("Error Combo Metrics for Player: " + (i+1) + " -> " + playerString);
						check = false;
					}
				}
					
				// Servicio para guardar las métricas de la tabla PlayerActionMetrics
				if(check)
				{
					playerString = serviceAddress + "/MetricsService.svc/SavePlayerActionMetrics/" + gameId + "/" + (i+1) + "/" + 
						players[i].godBlessingsMade + "/" + players[i].staminaRecovered + "/" + players[i].energyRecovered + "/";

					www = new WWW(playerString);
					yield return www;
					if(www.error != null)
					{
						EditorDebug.Log("Error Actions Metrics for Player: " + (i+1) + " -> " + playerString);
						check = false;
					}
				}

				// Servicio para guardar las métricas de la tabla PlayerNormalLaunch
				if(check)
				{
					playerString = serviceAddress + "/MetricsService.svc/SavePlayerNormalLaunchMetrics/" + gameId + "/" + (i+1) + "/" + 
						players[i].normalShotMade + "/" + players[i].normalShotScored + "/" + players[i].normalShotDamage + "/" + players[i].normalImprovedShotMade + "/" +
						players[i].normalImprovedShotScored + "/" + players[i].normalImprovedShotDamage + "/";

					www = new WWW(playerString);
					yield return www;
					if(www.error != null)
					{
						EditorDebug.Log("Error Normal Launch for Player: " + (i+1) + " -> " + playerString);
						check = false;
					}
				}

				// Servicio para guardar las métricas de la tabla PlayerEffectLaunch
				if(check)
				{
					playerString = serviceAddress + "/MetricsService.svc/SavePlayerEffectLaunchMetrics/" + gameId + "/" + (i+1) + "/" + 
						players[i].effectShotMade + "/" + players[i].effectShotScored + "/" + players[i].effectShotDamage + "/" + players[i].effectImprovedShotMade + "/" +
						players[i].effectImprovedShotScored + "/" + players[i].effectImprovedShotDamage + "/";
					
					www = new WWW(playerString);
					yield return www;
					if(www.error != null)
					{
						EditorDebug.Log("Error Effect Launch for Player: " + (i+1) + " -> " + playerString);
						check = false;
					}
				}
					
				// Servicio para guardar las métricas de la tabla PlayerParabolicLaunch
				if(check)
				{
					playerString = serviceAddress + "/MetricsService.svc/SavePlayerParabolicLaunchMetrics/" + gameId + "/" + (i+1) + "/" + 
						players[i].parabolicShotMade + "/" + players[i].parabolicShotScored + "/" + players[i].parabolicShotDamage + "/" + players[i].parabolicImprovedShotMade + "/" +
						players[i].parabolicImprovedShotScored + "/" + players[i].parabolicImprovedShotDamage + "/";

					www = new WWW(playerString);
					yield return www;
					if(www.error != null)
					{
						EditorDebug.Log("Error Parabolic Launch for Player: " + (i+1) + " -> " + playerString);
						check = false;
					}
				}

				// Servicio para guardar las métricas de la tabla PlayerSkills
				if(check)
				{
					playerString = serviceAddress + "/MetricsService.svc/SavePlayerSkillsMetrics/" + gameId + "/" + (i+1) + "/" + 
						players[i].offensiveBasicSkillMade + "/" + players[i].offensiveBasicSkillScored + "/" + players[i].offensiveBasicSkillDamage + "/" + 
						players[i].offensiveUltimateSkillMade + "/" + players[i].offensiveUltimateSkillScored + "/" + players[i].offensiveUltimateSkillDamage + "/" +
						players[i].defensiveBasicSkillMade + "/" + players[i].defensiveBasicSkillScored + "/" + players[i].defensiveBasicSkillDamage + "/" + 
						players[i].defensiveUltimateSkillMade + "/" + players[i].defensiveUltimateSkillScored + "/" + players[i].defensiveUltimateSkillDamage + "/" +
						players[i].healMade;

					www = new WWW(playerString);
					yield return www;
					if(www.error != null)
					{
						EditorDebug.Log("Error Skill for Player: " + (i+1) + " -> " + playerString);
						check = false;
					}
				}

				// Servicio para guardar las métricas de la tabla PlayerMaxDamage
				if(check)
				{
					// Bools go as "1" or "0" in the path, the same as the PlayerGame winner
					// segment.
					playerString = serviceAddress + "/MetricsService.svc/SavePlayerMaxDamageMetrics/" + gameId + "/" + (i+1) + "/" + 
						players[i].typeMaxDamage + "/" + (players[i].isSkillMaxDamage?"1":"0") + "/" + (players[i].isCriticMaxDamage?"1":"0") + "/" + (players[i].isImprovedMaxDamage?"1":"0") + "/" +
						players[i].maxDamage + "/";

					www = new WWW(playerString);
					yield return www;
					if(www.error != null)
					{
						EditorDebug.Log("Error Max Damage Metrics for Player: " + (i+1) + " -> " + playerString);
						check = false;
					}
				}

				if(check)
				{
					EditorDebug.Log("Datos Player " + (i+1) + " guardados con éxito");
				}
			}
		}
		else
		{
			EditorDebug.Log("Error Guardado de Métricas: " + gameString);
		}

		yield return new WaitForEndOfFrame();
	}
	#endregion
}
