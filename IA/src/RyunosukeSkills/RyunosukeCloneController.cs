using PathologicalGames;
using System.Collections;
using UnityEngine;

namespace RyunosukeSkills
{
    /// <summary>
    /// Controla el clon de Ryunosuke a travéz del ryuspecial de su Build 1
    /// </summary>
    public class RyunosukeCloneController : MonoBehaviour
    {
        #region GameComponents
        [Tooltip("Efecto de partículas que aparece al destruirse el clon.")]
        [SerializeField]
        ParticleSystem destroyYureiDamaParticle = null;
        #endregion

        #region Components
        private GameObject model = null;
        private GameObject hands = null;
        private Animator anim = null;
        #endregion
        #region Atributes
        BallController ballController;

        SpawnPool spawnPool;
        //Por donde vendrán las bolas
        int team, playerNumber, index;

        //Partido
        Match match;

        //ClearGameplay
        GameSettings gameSettings;
        RyunosukeSettings settings;

        public RyunosukeCloneController() { }
        #endregion

        #region Disposable
        Transform myTransform;
        Coroutine cloneMoveRoutine;
        /// <summary>
        /// Inicializa la clase y carga todos los datos ya dispuestos para que la yureidama no dependa de otros parámetros que no sean los suyos
        /// </summary>
        /// <param name="scorerBall">Se trata de la bola del anotador?</param>
        /// <param name="gameSettings"></param>
        /// <param name="settings"></param>
        /// <param name="skillData">Datos de lanzamiento/target/source pos</param>
        /// <param name="visual">Visual donde se establece el material/ el propio modelo y colocación de las manos</param>
        /// <param name="soundManager"></param>
        /// <param name="match">Referencia del partido donde poder coger la bola y distintas referencias como por ejemplo la pared para el lanzamiento más robusto</param>
        /// <param name="spawnPool"></param>
        public void Initialize(bool scorerBall, GameSettings gameSettings, RyunosukeSettings settings, SkillData skillData,
            Ryunosuke visual, SoundManager soundManager, Match match, SpawnPool spawnPool)
        {
            //Posición inicial (hasta que yo le diga)
            myTransform = this.transform;
            // The clone starts at the hero's ground position; PositioningMove then slides it to
            // the target.
            myTransform.position = skillData.sourcePosition;
            //Animator
            anim = GetComponent<Animator>();
            //Datos de juego
            this.settings = settings;
            this.gameSettings = gameSettings;
            this.spawnPool = spawnPool;
            this.match = match;
            //Jugador, equipo e index
            playerNumber = skillData.playerOwner; team = skillData.teamOwner; index = skillData.index;

            //Creamos el modelo
            CreateModel(visual);
            //Instanciamos la Yurei dama
            InstanceBall(scorerBall, skillData);

            //Ponemos la animación a play (inicial)
            anim.Play("Clone");
        }
        #endregion
        #region Pulic Methods
        ///<summary>Devuelve el controlador de la bola del clon.</summary>
        public BallController GetBallController()
        {
            return ballController;
        }
        #endregion
        #region Clone Visual

        void CreateModel(Ryunosuke visual)
        {
            // The model is built once per pooled instance. Later spawns only reactivate it and
            // rebind the animator.
            if (model == null)
            {
                //Creamos el modelo
                model = Instantiate(visual.skinContainer);
                model.name = "YureiDama";
                //Establecemos los colores del clon
                SetCloneSkinColor(model);

                model.transform.SetParent(transform);
                model.transform.localPosition = Vector3.zero;
                model.transform.localRotation = Quaternion.identity;
                model.SetActive(true);

                // The skin must contain a child named "BallReference". Otherwise hands stays null
                // and InstanceBall cannot attach the ball.
                Transform[] allModelTransforms = model.GetComponentsInChildren<Transform>();
                foreach (Transform emptyArm in allModelTransforms)
                {
                    if (emptyArm.name == "BallReference")
                    {
                        //Referencia al objeto de mano
                        hands = emptyArm.gameObject;
                        //Buscamos el visual de bola del skin container y lo destruimos para que no aparezca
                        BallVisual discardVisual = hands.GetComponentInChildren<BallVisual>();
                        // Removes the ball visual copied with the skin, so the clone does not show
                        // it alongside the fake ball.
                        if (discardVisual != null)
                            Destroy(discardVisual.gameObject);

                        break;
                    }
                }
            }
            //Lo repondemos siempre que lo cojamos
            model.SetActive(true);
            //Reiniciamos las propiedades del animator
            anim.Rebind();
        }
        //Método aislado para aplicar el color de alfa en caso de colores monocromáticos
        void SetCloneSkinColor(GameObject model)
        {
            // Reading .material gives each renderer its own material instance, so the hero's
            // shared materials are left untouched.
            SkinnedMeshRenderer[] renderers = model.GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int i = 0; i < renderers.Length; i++)
            {
                if (renderers[i] != null)
                {
                    //Get color
                    Color workingMaterialColor = renderers[i].material.color;
                    workingMaterialColor.a = settings.alphaClones;
                    //Establecemos el color
                    renderers[i].material.SetColor("_Color", workingMaterialColor);
                    //Establecemos el modo transparente
                    renderers[i].material.SetFloat("_Mode", 2.0f);
                    renderers[i].material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    renderers[i].material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    renderers[i].material.SetInt("_ZWrite", 0);
                    renderers[i].material.DisableKeyword("_ALPHATEST_ON");
                    renderers[i].material.DisableKeyword("_ALPHABLEND_ON");
                    renderers[i].material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    // Queue 3000 is Unity's transparent queue, so the clone draws after opaque
                    // geometry.
                    renderers[i].material.renderQueue = 3000;
                }
            }
        }

        void InstanceBall(bool scorerBall, SkillData skillData)
        {
            //Instanciamos la fake ball (que será mucho más facil de controlar que la clase del jugador puesto que en este caso no hay enfoque multijugador y muchas variables que no nos interesan)
            ballController = match.manageBall.CreateFakeBall(skillData, scorerBall, transform, hands.transform);

            //Más objetos de destrucción
            BallVisual ballVisual = ballController.ballVisual;
            //Creamos un objeto de destrucción
            RyunosukeCloneBallDestroyEffect bd = spawnPool.Spawn(settings.ballDestroyEffect.transform,
                ballVisual.myTransform.position, Quaternion.identity, ballVisual.myTransform).GetComponent<RyunosukeCloneBallDestroyEffect>();
            //Y lo inicializamos(porque no sé si vamos a querer un nuevo efecto más adelante)
            ballVisual.InitializeDestroyEffect(bd, spawnPool);
        }
        #region Launch & Destroy
        /// <summary>Realiza el lanzamiento visual del clon</summary>
        /// <param name="launchData">Tipo de lanzamiento que tiene que hacer la animación</param>
        /// <param name="position">Posición exacta de creación del clon</param>
        /// <param name="direction">Dirección exacta de creación del clon</param>
        public void Launch(HeroLaunchData launchData, Vector3 position, Vector3 direction)
        {
            //La posición exacta
            launchData.position = position;
            // Writes into the caller's launch data. The coroutine below gets a separate copy.
            launchData.direction = direction;

            //Realizamos los cálculos de lanzamiento
            anim.SetFloat("LaunchType", 0); //Debe dar React o Launch Normal
            anim.SetFloat("Critic", launchData.isCritic ? 1 : 0);
            //Obligamos a ajustar al tiempo original de la animación
            anim.SetFloat("LaunchSpeed", (launchData.isCritic ? gameSettings.HeroSettings.criticLaunchAnimationDuration :
                gameSettings.HeroSettings.normalLaunchAnimationDuration) / launchData.baseAnimationTime);
            //Calculamos el angulo de lanzamiento
            //Le decimos hacia donde debe mirar dependiendo del team
            float dirAngle = Vector2.Angle(direction, team != 1 ? Vector2.right : Vector2.left);
            //Si podemos estar mirando hacia abajo corregimos el ángulo de valor negativo
            if (direction.y < 0 && direction.x < 0 || direction.y > 0 && direction.x > 0)
                dirAngle *= -1;
            //Seteamos las propiedades del lanzamiento
            anim.SetFloat("LaunchDirection", dirAngle);

            //Lanzamos la acción
            anim.Play("Launch");

            //Cogemos el tipo de lanzamiento genérico
            HeroLaunchData workedLaunchData = null;
            //Para no dar fallos con listas etc. Porque no suele incluir referencias a otras partes sino que son propiedades sin más.
            //Por ejemplo : El CloneSerialized del lanzamiento recto y del efecto que hará lo que debe hacer el IA
            if (launchData.GetType() == typeof(HeroNormalLaunchData))
                workedLaunchData = ((HeroNormalLaunchData)launchData).CloneSerialized();

            // These are exact type checks, so a subclass would match none of them and leave the
            // data null.
            if (launchData.GetType() == typeof(HeroEffectLaunchData))
                workedLaunchData = ((HeroEffectLaunchData)launchData).CloneSerialized();

            if (launchData.GetType() == typeof(HeroParabolicLaunchData))
                workedLaunchData = ((HeroParabolicLaunchData)launchData).CloneSerialized();

            //Pertenece a la yureidama
            StartCoroutine(WaitLaunchAnimation(workedLaunchData));
        }
        /// <summary>
        /// The ball is launched after the animation's base time has passed.
        /// </summary>
        IEnumerator WaitLaunchAnimation(HeroLaunchData launchData)
        {
            //Comprobamos si el tiempo es superior a 0 y esperamos (siempre es superior a 0 menos cuando hacemos un lanzamiento por cargar demasiado deprisa el botón)
            if (launchData.baseAnimationTime > 0f)
                //Esperamos a que se cumpla el tiempo ideal
                yield return SyncClock.Instance.WaitForRealSeconds(launchData.baseAnimationTime);
            //Realizamos el lanzamiento de la bola puesto que le corresponde
            if (ballController != null)
                ballController.ballCondition.Launch(launchData);
            //Forzamos la destrucción para que no vuelva a estar cargada la bola
            ballController = null;
        }
        /// <summary>Destruye el objeto y el clon de forma inmediata o luego dependiendo del tiempo</summary>
        /// <param name="delay">Tiempo de espera hasta destruir l objeto (si es 0 destruye de forma inmediata)</param>
        public void DestroyClone(float delay)
        {
            StartCoroutine(DelayedDestroy(delay));
        }
        /// <summary>
        /// The fake ball survives only if WaitLaunchAnimation has already launched it by the time
        /// the delay ends.
        /// </summary>
        IEnumerator DelayedDestroy(float delay)
        {
            //Si la corrutina de movimiento del clon sigue en marcha la paramos
            if (cloneMoveRoutine != null)
                StopCoroutine(cloneMoveRoutine);

            if (delay > 0f)
                yield return SyncClock.Instance.WaitForRealSeconds(delay);

            //Si no hemos soltado la bola a través de un lanzamiento la eliminamos
            if (ballController != null)
            {
                // The ball is removed by idBall after despawning, so the reference must still be
                // held at that point.
                ballController.ballVisual.RemoveDestroyEffect();
                match.manageBall.DespawnFakeBall(ballController);
                match.manageBall.RemoveBall(ballController.idBall);
                ballController = null;
            }
            //Realizamos el efecto de partículas correspondiente
            destroyYureiDamaParticle.Play();
            //Ocultamos el modelo inmediatamente por motivos principalmente visuales
            model.SetActive(false);
            //Realizamos el despawn del objeto con retardo para que termine el efecto de partículas
            spawnPool.Despawn(transform, 2f);
        }
        #endregion
        #endregion

    }
}
