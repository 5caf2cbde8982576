/*
 * A ScriptableObject asset that holds the goal prefabs, the particle prefabs for goal hits,
 * critical hits and the end-of-match effect, and the parameters for the camera shake played on a
 * goal.
 */
using UnityEngine;

[System.Serializable]
public class GoalSettings : ScriptableObject
{
  public const string goalSettingsFile = "GoalSettings";
  public  GameObject[]    goalPrefabs;
  [Header("Goal Effect Prefabs")]
  [Tooltip("Particulas de colisión con la porteria")]
  public  GameObject    goalCollisionParticles;
  [Tooltip("Particulas de critico con la porteria")]
  public  GameObject    goalCriticalHit;
  [Tooltip("Particulas de explosión de la portería cuando se acaba la partida")]
  public  GameObject    goalWinEffect;
  [Header("Goal Shake Parameters")]
  [Tooltip("Duración de la vibración de la camara al marcar gol")]
  public  float		        cameraShakeDuration;
  [Tooltip("Intensidad de la vibración de la camara al marcar gol. Se multiplica por el daño y se hace la potencia")]
  public  float	        cameraShakeStrength;
  [Tooltip("Máxima Intensidad de la vibración de la camara al marcar gol")]
  public  float         maxCameraShakeStrength;
  [Tooltip("Desviación de la vibración de la camara al marcar gol")]
  public  int           cameraShakeVibrato;
  [Tooltip("Aleatoriedad de la vibración de la camara al marcar gol")]
  public  float		      cameraShakeRandomness;
  [Tooltip("Ajustar la vibración de la camara al marcar gol a puntos fijos sin transición")]
  public  bool		      cameraShakeSnapping;
  [Tooltip("Activar la transición suave de la vibración de la camara al marcar gol")]
  public  bool		      cameraShakeFadeOut;
}
