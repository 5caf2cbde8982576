using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Xml;
using System.IO;

using Newtonsoft.Json;

public class OnlineTrace : MonoBehaviour {

    /// <summary>
    /// Names are written to and parsed from the "type" attribute, so the numbers behind them never
    /// reach the file. None is -1 so it can act as a "nothing read yet" value.
    /// </summary>
    public enum TraceType { None = -1, Initialize, NewMov, Package, ReadMov, RemotePos, LJump, RJump, LGodBless, RGodBless, LBallRec, RBallRec, SendRecConfirm, ReceiveRecConfirm,
        LNLaunch, RNLaunch, LELaunch, RELaunch, LPLaunch, RPLaunch, LBlock, RBlock, LClear, RClear, LDash, RDash, LSkillLaunch, RSkillLaunch, LSkillEvent,
        RSkillEvent, LStunStart, RStunStart, LStunEnd, RStunEnd, LSilenceStart, RSilenceStart, LSilenceEnd, RSilenceEnd, LRootStart, RRootStart, LRootEnd, RRootEnd,
        LSlowStart, RSlowStart, LSlowEnd, RSlowEnd, LAccelerateStart, RAccelerateStart, LAccelerateEnd, RAccelerateEnd, LFelledStart, RFelledStart, LFelledEnd, RFelledEnd,
        WeakStart, WeakEnd, LModifiedStart, RModifiedStart, LModifiedEnd, RModifiedEnd, LDrunkStart, RDrunkStart, LDrunkEnd, RDrunkEnd, LFearStart, RFearStart, LFearEnd, RFearEnd,
        LFrostStart, RFrostStart, LFrostEnd, RFrostEnd, LBStun, RBStun};

    public struct CurrentPosition
    {
        public float step;
        public int actionType;
        public float systemTime;
        public float unityTime;
        public float unityRealTime;
        public Vector3 position;
        public Vector2 direction;
    }

    #region Private Variables

    private bool isWrite;
    private bool init;
    private bool isLocalPlayer;                 //Se vuelve true cuando se lee un script local, esto quiere decir que esta la referencia

    private float nextStepTime;                 // float with the real time it has to move to the next trace
    private bool pendingExecution;              // bool to control if the current step line is waiting to be executed in time

    private bool failedLoad;
    private int playerNumber;                   //Variable que guarda el numero de la trace
    private int clientNumber;                   //Variable que guarda el numero de la trace
    private int characterNumber;                //Variable que guarda el numero de la trace del character
    public bool isSimulationPlayer;

    private int debug;

    public OnlineTrace onlineTraceOther;
    public float initialTime;
    public float unsyncronizedTime;
    private XmlTextWriter xmlWriter;
    private XmlReader xmlReader;

    // Variables de la trace del fichero
    private string nameFileLocal;                 //Nombre del fichero de el player local con el cliente en el que está jugando (Cambia en cada cliente)
    private string nameFileRemote;                //Nombre del fichero del player remoto con el cliente en el que está jugando (Cambia en cada cliente)

    // Variables de la trace leída
    public CurrentPosition currentPositionRemote;

    private HeroCharacter heroCharacter;
    private HeroNetwork heroNetwork;
    private HeroController heroController;
    private HeroCondition heroCondition;

    HeroController.FinalGameState currentState = new HeroController.FinalGameState();

    /// <summary>
    /// With Ignore, Newtonsoft skips members that refer back to an object already being serialized
    /// instead of throwing.
    /// </summary>
    protected JsonSerializerSettings jsonSettings = new JsonSerializerSettings()
    {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
    };

    #endregion Private Variables

    /// <summary>
    /// Must be called before replaying NewMov or jump lines, which act through the controller and
    /// character set here.
    /// </summary>
    public void SetHeroCharacter(HeroCharacter heroChar)
    {
        heroCharacter = heroChar;
        heroController = heroCharacter.GetComponent<HeroController>();
        heroCondition = heroCharacter.GetComponent<HeroCondition>();
    }

    /// <summary>
    /// Opens the write file with the Data root, or the read file, and marks the trace as ready.
    /// </summary>
    public void Initialize(int playerNumb, int teamNumber, bool writeMode, bool localPlayer, int clientNumb)
    {
        playerNumber = playerNumb;              // Para comprobar que la trace que se lee es la adecuada
        isWrite = writeMode;                    // entrar por escritura o lectura

        heroNetwork = GetComponent<HeroNetwork>();

        // Offline there is no network ownership, so this character is treated as local.
        if (GameNetworkManager.Instance.GameSettings.GameNetworkSettings.onlineMode)
        {
            isLocalPlayer = heroNetwork.isLocalPlayer;
        }
        else
        {
            isLocalPlayer = true;
        }

        if (isWrite) //Si es escritura
        {
            // The client part of the remote name comes from this client's own player number, while
            // reading takes it from the clientNumb argument, so replay has to pass the number of
            // the client that recorded it.
            nameFileRemote = "TraceRemotePlayer" + playerNumber.ToString() + "Client" + GameNetworkManager.Instance.GetPlayerNumber() + ".xml";      //Nombre del Fichero del player remoto
            nameFileLocal = "TraceLocalPlayer" + playerNumber.ToString() + ".xml";      //Nombre del Fichero del player local

            // Which file is written depends on the localPlayer argument, not on isLocalPlayer.
            if (localPlayer == true)
            {
                xmlWriter = new XmlTextWriter(nameFileLocal, System.Text.Encoding.UTF8);
            }
            else
            {
                xmlWriter = new XmlTextWriter(nameFileRemote, System.Text.Encoding.UTF8);    //nombre, tipo de codificación
            }

            // The declaration this writes is what the reader later reports with LocalName "xml".
            xmlWriter.WriteStartDocument();     //Escribe el inicio del documento (no inicia etiquetas aún)
            // The root "Data" stays open for the whole session and is closed only by SaveTrace.
            xmlWriter.WriteStartElement("Data"); //Entrar en el body

        }
        else    // Si es lectura
        {
            // clientNumber is set before loading because the remote file name is built from it.
            clientNumber = clientNumb;
            LoadReadFile( isLocalPlayer, out xmlReader);
        }

        init = true; 
    }

    /// <summary>
    /// Opens a second reader so the replay reader's position is not touched. It skips NewMov,
    /// RemotePos and non-step nodes, and takes the "time" of the first other action as the replay
    /// origin. The result is also stored in initialTime. Returns -1 when the file holds no such
    /// action.
    /// </summary>
    public float GetFileTime( )
    {
        XmlReader tempReader;
        LoadReadFile( isLocalPlayer, out tempReader);

        TraceType currentAction = TraceType.None;       //Hacemos un primer read para entrar a la escena

        // None is the starting sentinel that forces the first read. The loop stops on the first
        // element whose type is not a movement record.
        while( (currentAction == TraceType.NewMov) || (currentAction == TraceType.RemotePos) || (currentAction == TraceType.None) )
        {
            tempReader.Read();

            if( tempReader.EOF )
            {
                return -1.0f;
            }

            // The Player element holds the Initialize line, so it is not taken as the first
            // action.
            if( (tempReader.LocalName != string.Empty) && (tempReader.LocalName != "Data") && (tempReader.LocalName != "Player") && (tempReader.LocalName != "xml") )
            {
                string attributeValue = tempReader.GetAttribute( "type" );

                // GetAttribute gives null when the attribute is absent, so both null and empty are
                // skipped before parsing.
                if( (attributeValue != string.Empty) && (attributeValue != null) )
                {
                    currentAction = ( TraceType )Enum.Parse( typeof( TraceType ), attributeValue );
                }
            }
        }

        // After the loop the reader sits on the first qualifying action, so its own "time" is the
        // one read.
        initialTime = float.Parse( tempReader.GetAttribute( "time" ), System.Globalization.CultureInfo.CurrentCulture.NumberFormat );
        tempReader.Close();

        return initialTime;
    }

    /// <summary>
    /// Replay is paced on physics steps. It stops once init is cleared at end of file or when
    /// loading failed.
    /// </summary>
    void FixedUpdate()
    {
        if( init && !failedLoad && !isWrite )
        {
            ReadNextLine();
        }
    }

    public void ReadNextLine()  //Método a leer el fichero que ha recogido el programa
    {
        // Opens the trace on first use if Initialize did not already do so.
        if ( xmlReader == null )
        {
            LoadReadFile( isLocalPlayer, out xmlReader );
        }

        {
            //---------------------------------------------------------------------------------
            // Si se esta ejecutando una tarea cada frame y esta tarea debe realizarse cuando
            // el tiempo unity sea la diferencia entre el tiempo de envio - tiempo inicial + el desfase detectado
            //---------------------------------------------------------------------------------
            if (pendingExecution && (nextStepTime - initialTime + unsyncronizedTime) <= Time.time && xmlReader.Name != string.Empty)
            {
                string attributeValue = xmlReader.GetAttribute("type");
                TraceType currentAction = (TraceType)Enum.Parse(typeof(TraceType), attributeValue);

                ApplyLane(currentAction);

                pendingExecution = false;
            }

            //---------------------------------------------------------------------------------
            // Si no hay train pendiente y el fichero no esta acabado
            //---------------------------------------------------------------------------------
            while (!pendingExecution && !xmlReader.EOF)
            {
                xmlReader.Read();

                //---------------------------------------------------------------------------------
                // Parseamos la linea
                //---------------------------------------------------------------------------------
                if (xmlReader.LocalName != "Data" && xmlReader.LocalName != string.Empty && xmlReader.LocalName != "xml")
                {
                    // Step types are stored by enum name, so renaming or removing a TraceType
                    // member makes older trace files unreadable at this point.
                    TraceType currentAction = (TraceType)Enum.Parse(typeof(TraceType), xmlReader.GetAttribute("type"));

                    //Reglas de ignorar mensajes (bolas)
                    bool apply = CheckIgnoreRules(currentAction);
                    if (apply)
                    {
                        // Read the real time the remote action has to be executed
                        if (!pendingExecution && !float.TryParse(xmlReader.GetAttribute("time"), out nextStepTime))
                            Debug.LogError("Error al leer el real time para el siguiente paso");

                        //---------------------------------------------------------------------------------
                        // Si es hora de ejecutar la trace actual lo hacemos
                        //---------------------------------------------------------------------------------
                        if (nextStepTime - initialTime + unsyncronizedTime <= Time.time)
                        {
                            ApplyLane(currentAction);
                        }
                        //---------------------------------------------------------------------------------
                        // Si no es el momento no ejecutamos y activamos el marcador de que hay que 
                        // ejecutarlo en cuanto este en fase
                        //---------------------------------------------------------------------------------
                        else
                            pendingExecution = true;
                    }
                }
            }

            // Clearing init stops FixedUpdate from calling back into a finished reader.
            if (xmlReader.EOF)
            {
                init = false;   //Termina de leer todo el fichero
            }
        }
    }

    //Si return true aplica
    private bool CheckIgnoreRules(TraceType currentAction)
    {

        bool apply = true;

        if (currentAction == TraceType.Package)
        {
            apply = false;
        }

        return apply;
    }

    /// <summary>
    /// Types with no case here, such as RemotePos and SendRecConfirm, pass through without effect.
    /// </summary>
    private void ApplyLane(TraceType currentAction)
    {
        switch (currentAction)
        {
            case TraceType.Initialize:

                // Si el personaje que se esta inicializando es del cliente local no se tiene que hacer nada
                // porque ya repreenta su estado en tiempo real correctamente, unicamente reinicializamos los
                // estados y condiciones de los personajes remotos del cliente.
                if (!heroNetwork.isLocalPlayer)
                {
                    ReadInitialize();
                }

                break;

            case TraceType.NewMov:

                ReadNewMov();
                break;

            case TraceType.Package:

                break;

            case TraceType.ReadMov:                  //Hacer que se mueva el player remoto

                ReadRemoteMovementSimulation();
                break;

            case TraceType.LJump:     //Hacer el salto del player local

                ReadJump( true );
                break;

            case TraceType.RJump:     //Hacer el salto del player remoto

                ReadJump( false );
                break;

            case TraceType.LGodBless:     //Realizar el godBless

                ReadGodBlessing( true );
                break;

            case TraceType.RGodBless:     //Realizar el godBless

                ReadGodBlessing( false );
                break;

            case TraceType.LBallRec:          //Recogida del player local

                ReadBallReception( true );
                break;

            case TraceType.RBallRec:          //Recogida del player remoto

                ReadBallReception( false );
                break;

            case TraceType.ReceiveRecConfirm:

                ReadReceptionConfirm();
                break;

            case TraceType.LNLaunch:     //Disparo del player local

                ReadNormalLaunch( true );
                break;

            case TraceType.RNLaunch:         //Disparo del player remoto

                ReadNormalLaunch( false );
                break;

            case TraceType.LELaunch:     //Disparo del player local

                ReadEffectLaunch( true );
                break;

            case TraceType.RELaunch:         //Disparo del player remoto

                ReadEffectLaunch( false );
                break;

            case TraceType.LPLaunch:      //Disparo parabolico del player local

                ReadParabolicLaunch( true );
                break;

            case TraceType.RPLaunch:         //Disparo parabolico del player remoto

                ReadParabolicLaunch( false );
                break;

            case TraceType.LBlock:

                ReadBlock( true );
                break;

            case TraceType.RBlock:

                ReadBlock( false );
                break;

            case TraceType.LClear:

                ReadClearance( true );
                break;

            case TraceType.RClear:

                ReadClearance( false );
                break;

            case TraceType.LDash:

                ReadDash( true );
                break;

            case TraceType.RDash:

                ReadDash( false );
                break;

            case TraceType.LSkillLaunch:

                ReadSKillLaunch( true );
                break;

            case TraceType.RSkillLaunch:

                ReadSKillLaunch( false );
                break;

            case TraceType.LSkillEvent:

                ReadSkillEvent( true );
                break;

            case TraceType.RSkillEvent:

                ReadSkillEvent( false );
                break;

            case TraceType.LStunStart:

                ReadStunStart( true );
                break;

            case TraceType.RStunStart:

                ReadStunStart( false );
                break;

            case TraceType.LStunEnd:

                ReadStunEnd( true );
                break;

            case TraceType.RStunEnd:

                ReadStunEnd( false );
                break;

            case TraceType.LSilenceStart:

                ReadSilence( true );
                break;

            case TraceType.RSilenceStart:

                ReadSilence( false );
                break;

            case TraceType.LSilenceEnd:

                ReadSilenceEnd( true );
                break;

            case TraceType.RSilenceEnd:

                ReadSilenceEnd( false );
                break;

            case TraceType.LRootStart:

                ReadRoot( true );
                break;

            case TraceType.RRootStart:

                ReadRoot( false );
                break;

            case TraceType.LRootEnd:

                ReadRootEnd( true );
                break;

            case TraceType.RRootEnd:

                ReadRootEnd( false );
                break;

            case TraceType.LFelledStart:

                ReadFelled( true );
                break;

            case TraceType.RFelledStart:

                ReadFelled( false );
                break;

            case TraceType.LFelledEnd:

                ReadFelledEnd( true );
                break;

            case TraceType.RFelledEnd:

                ReadFelledEnd( false );
                break;

            case TraceType.WeakStart:

                ReadWeak();
                break;

            case TraceType.WeakEnd:

                ReadWeakEnd();
                break;

            case TraceType.LModifiedStart:

                ReadModified( true );
                break;

            case TraceType.RModifiedStart:

                ReadModified( false );
                break;

            case TraceType.LModifiedEnd:

                ReadModifiedEnd( true );
                break;

            case TraceType.RModifiedEnd:

                ReadModifiedEnd( false );
                break;

            case TraceType.LDrunkStart:

                ReadDrunk( true );
                break;

            case TraceType.RDrunkStart:

                ReadDrunk( false );
                break;

            case TraceType.LDrunkEnd:

                ReadDrunkEnd( true );
                break;

            case TraceType.RDrunkEnd:

                ReadDrunkEnd( false );
                break;

            case TraceType.LFearStart:

                ReadFear( true );
                break;

            case TraceType.RFearStart:

                ReadFear( false );
                break;

            case TraceType.LFearEnd:

                ReadFearEnd( true );
                break;

            case TraceType.RFearEnd:

                ReadFearEnd( false );
                break;

            case TraceType.LSlowStart:

                ReadSlow( true );
                break;

            case TraceType.RSlowStart:

                ReadSlow( false );
                break;

            case TraceType.LSlowEnd:

                ReadSlowEnd( true );
                break;

            case TraceType.RSlowEnd:

                ReadSlowEnd( false );
                break;

            case TraceType.LAccelerateStart:

                ReadAccelerate( true );
                break;

            case TraceType.RAccelerateStart:

                ReadAccelerate( false );
                break;

            case TraceType.LAccelerateEnd:

                ReadAccelerateEnd( true );
                break;

            case TraceType.RAccelerateEnd:

                ReadAccelerateEnd( false );
                break;

            case TraceType.LFrostStart:

                ReadFrost( true );
                break;

            case TraceType.RFrostStart:

                ReadFrost( false );
                break;

            case TraceType.LFrostEnd:

                ReadFrostEnd( true );
                break;

            case TraceType.RFrostEnd:

                ReadFrostEnd( false );
                break;

            case TraceType.LBStun:

                ReadBallBackStun( true );
                break;

            case TraceType.RBStun:

                ReadBallBackStun( false );
                break;
        }
    }

	//Inicialización del personaje que realiza el disparo
	public void WriteInitialize( float sendClock, Vector3 initialPos, int charNumber, string charName, int playerNumber, int team,  //si pierdes paquetes esto no se manda, no se podría actualizar aunque la posición esté mal
                                 float finalSpeedMovement, float finalDashSpeed, float initialStamina, float initialEnergy, float normalDistance, float criticDistance, float parabolicDistance, TalentManager talentManager )
	{
        // Indentation is turned on here, so every line written after Initialize is indented. The
        // whitespace nodes this adds are skipped by the reader loops through their empty
        // LocalName.
        xmlWriter.Formatting = System.Xml.Formatting.Indented;
        xmlWriter.Indentation = 2;

        // Stored so that later NewMov lines carry the same "charN".
        characterNumber = charNumber;

        xmlWriter.WriteStartElement("Player");

        xmlWriter.WriteAttributeString( "type", TraceType.Initialize.ToString() );
        // The Initialize line is stamped with the network time at writing, not with sendClock,
        // which is kept in its own attribute.
        xmlWriter.WriteAttributeString( "time", PhotonNetwork.timeFloat.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "playerN", playerNumber.ToString() );
        xmlWriter.WriteAttributeString( "charN", characterNumber.ToString() );
        xmlWriter.WriteAttributeString( "charName", charName.ToString() );
        xmlWriter.WriteAttributeString( "sendClock", sendClock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "initialPos", initialPos.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "team", team.ToString() );

        xmlWriter.WriteAttributeString("finalSpeedMovement", finalSpeedMovement.ToString("F3"));
        xmlWriter.WriteAttributeString("finalDashSpeed", finalDashSpeed.ToString("F3"));
        xmlWriter.WriteAttributeString("initialStamina", initialStamina.ToString("F3"));
        xmlWriter.WriteAttributeString("initialEnergy", initialEnergy.ToString("F3"));

        xmlWriter.WriteAttributeString("normalDistance", normalDistance.ToString("F3"));
        xmlWriter.WriteAttributeString("criticDistance", criticDistance.ToString("F3"));
        xmlWriter.WriteAttributeString("parabolicDistance", parabolicDistance.ToString("F3"));

        xmlWriter.WriteAttributeString("basicoffensive1", talentManager.build1BasicOffensive.ToString());
        xmlWriter.WriteAttributeString("basicoffensive2", talentManager.build2BasicOffensive.ToString());
        xmlWriter.WriteAttributeString("basicdefensive1", talentManager.build1BasicDefensive.ToString());
        xmlWriter.WriteAttributeString("basicdefensive2", talentManager.build2BasicDefensive.ToString());
        xmlWriter.WriteAttributeString("ultimateoffensive1", talentManager.build1UltimateOffensive.ToString());
        xmlWriter.WriteAttributeString("ultimateoffensive2", talentManager.build2UltimateOffensive.ToString());
        xmlWriter.WriteAttributeString("ultimatedefensive1", talentManager.build1UltimateDefensive.ToString());
        xmlWriter.WriteAttributeString("ultimatedefensive2", talentManager.build2UltimateDefensive.ToString());
        xmlWriter.WriteAttributeString("special1", talentManager.build1Special.ToString());
        xmlWriter.WriteAttributeString("special2", talentManager.build2Special.ToString());

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta del Player
    }

    public void ReadInitialize()
    {
    }

    public void WriteNewMov(int step, Vector2 direction, Vector3 position, float speed, float speedCoef, Vector3 velocity, bool isMoveBlocked, int delay)
    {
        xmlWriter.WriteStartElement("s" + step);        //Inicia la Etiqueta "s~" donde ~ = número paso

        xmlWriter.WriteAttributeString("type", TraceType.NewMov.ToString());
        xmlWriter.WriteAttributeString( "time", PhotonNetwork.timeFloat.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("charN", characterNumber.ToString());
        xmlWriter.WriteAttributeString("dir", direction.ToString("F3"));
        xmlWriter.WriteAttributeString("pos", position.ToString("F3")); //La dirección que devuelve la cámara y la posición que devuelve el jugador
        xmlWriter.WriteAttributeString("speed", speed.ToString("F3"));
        xmlWriter.WriteAttributeString("speedCoef", speedCoef.ToString("F3"));
        xmlWriter.WriteAttributeString("velocity", velocity.ToString("F3"));
        xmlWriter.WriteAttributeString("isMoveBlocked", isMoveBlocked.ToString());
        xmlWriter.WriteAttributeString("delay", delay.ToString());

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    /// <summary>
    /// Fields read here are merged into currentState. A local jump read earlier sets doJump on the
    /// same object, so it is carried by the next NewMov enqueue.
    /// </summary>
    private void ReadNewMov()
    {
        currentState.speed = float.Parse(xmlReader.GetAttribute("speed"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        currentState.speedCoef = float.Parse(xmlReader.GetAttribute("speedCoef"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        currentState.isMoveBlocked = bool.Parse(xmlReader.GetAttribute("isMoveBlocked"));

        // Takes the position from the "pos" attribute of this line.
        currentState.position = ParseVector3(xmlReader.GetAttribute("pos"));
        heroController.transform.position = currentState.position;

        heroController.TraceEnqueueGameState( currentState );

        // A fresh state is started so flags from one movement step do not carry into the next.
        currentState = new HeroController.FinalGameState();
    }

    private Vector3 ParseVector3(string value)
    {
        string[] parts = value.Trim('(', ')', ' ').Split(',');
        return new Vector3(float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                           float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture.NumberFormat),
                           float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
    }

    //Método de la escritura del traceo local de la posición del local player
    public void WriteLocalWriting(int readStep, Vector3 position, Vector2 direction, float delay)    //number es la iteración en la que iba
    {
        xmlWriter.WriteStartElement("s" + readStep); //Inicia la Etiqueta "s~" donde ~ = número paso

        xmlWriter.WriteAttributeString("type", TraceType.Package.ToString());
        xmlWriter.WriteAttributeString( "time", PhotonNetwork.timeFloat.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("pos", position.ToString("F3")); //La dirección que devuelve la cámara y la posición que devuelve el jugador
        xmlWriter.WriteAttributeString("dir", direction.ToString("F3")); //La dirección en la que mira el player
        xmlWriter.WriteAttributeString("delay", delay.ToString("F3")); //El delay del trigger remoto de este player

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    // Función que registra el paso actual de la traceré en el fichero xml
    public void WriteRemoteReading(int readStep, Vector3 position, Vector2 direction, float tripTime, float delay, float speed, float speedCoef)    //number es la iteración en la que iba
    {
        xmlWriter.WriteStartElement("s" + readStep); //Inicia la Etiqueta "s~" donde ~ = número paso

        xmlWriter.WriteAttributeString("type", TraceType.ReadMov.ToString());
        xmlWriter.WriteAttributeString( "time", PhotonNetwork.timeFloat.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("pos", position.ToString("F3")); //La posición remota a la que se mueve el personaje remoto
        xmlWriter.WriteAttributeString("dir", direction.ToString("F3")); //El sentido en el que mira el player
        xmlWriter.WriteAttributeString("trip", tripTime.ToString()); //El tiempo del viaje de ida y vuelta del paquete (Moviemiento)
        xmlWriter.WriteAttributeString("delay", delay.ToString()); //El tiempo que tarda en moverse entre la posición que se traceó y la leída actualmente
        xmlWriter.WriteAttributeString("speed", speed.ToString()); //La velocidad recibida en el evento del trigger
        xmlWriter.WriteAttributeString("speedCoef", speedCoef.ToString()); //El coeficiente de velocidad recibida en el evento del trigger

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    //Método de la escritura del traceo local de la posición d
    public void WriteRemotePos(int readStep, Vector3 position, Vector2 direction, Vector3 targetPosition, float speedCompesation, int typeStep, bool targetReached)    //number es la iteración en la que iba
    {
        xmlWriter.WriteStartElement( "s" + readStep ); //Inicia la Etiqueta "s~" donde ~ = número paso

        xmlWriter.WriteAttributeString( "type", TraceType.RemotePos.ToString() );
        xmlWriter.WriteAttributeString( "time", PhotonNetwork.timeFloat.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "pos", position.ToString("F3") ); 
        xmlWriter.WriteAttributeString( "dir", direction.ToString("F3") );
        xmlWriter.WriteAttributeString( "targetPosition", targetPosition.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "speedCompesation", speedCompesation.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "typeStep", typeStep.ToString() );
        xmlWriter.WriteAttributeString( "targetReached", targetReached.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadRemoteMovementSimulation()
    {
    }

    public void WriteNormalLaunch( float clockTime, bool isLocal, int readStep, HeroNormalLaunchData launchData, float tripTime = 0.0f )
    {
        xmlWriter.WriteStartElement( "s" + readStep ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LNLaunch.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RNLaunch.ToString() );
        }

        // Time is kept with five decimals here, against three in most other lines.
        xmlWriter.WriteAttributeString( "time", clockTime.ToString( "F5" ) );
        xmlWriter.WriteAttributeString("dir", launchData.direction.ToString("F3"));
        xmlWriter.WriteAttributeString("pos", launchData.position.ToString("F3"));

        xmlWriter.WriteAttributeString("isCritic", launchData.isCritic.ToString());
        xmlWriter.WriteAttributeString("isJumping", launchData.isJumping.ToString());
        xmlWriter.WriteAttributeString("isImproved", launchData.isImproved.ToString());

        xmlWriter.WriteAttributeString("bonusType", launchData.bonusType.ToString());
        xmlWriter.WriteAttributeString("isSkill", launchData.isSkill.ToString());

        xmlWriter.WriteAttributeString("haveEffect", launchData.haveEffect.ToString());
        xmlWriter.WriteAttributeString("withAnimation", launchData.withAnimation.ToString());
        xmlWriter.WriteAttributeString("animationDuration", launchData.animationDuration.ToString());
        xmlWriter.WriteAttributeString("playSound", launchData.playSound.ToString());
        xmlWriter.WriteAttributeString("automatic", launchData.automatic.ToString());

        xmlWriter.WriteAttributeString("speed", launchData.speed.ToString("F5"));
        xmlWriter.WriteAttributeString("damage", launchData.damage.ToString("F3"));

        xmlWriter.WriteAttributeString("localDelay", launchData.localDelay.ToString("F5"));

        // Only the remote variant carries "remoteDelay" and "trip", so a reader of LNLaunch lines
        // must not expect them.
        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("remoteDelay", launchData.remoteDelay.ToString("F3"));
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F5"));
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadNormalLaunch( bool isLocal )
    {
    }

    public void WriteEffectLaunch(float clockTime, bool isLocal, int readStep, HeroEffectLaunchData launchData, float tripTime = 0.0f)
    {
        xmlWriter.WriteStartElement( "s" + readStep ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LELaunch.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RELaunch.ToString() );
        }

        xmlWriter.WriteAttributeString( "time", clockTime.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("dir", launchData.direction.ToString("F3"));
        xmlWriter.WriteAttributeString("pos", launchData.position.ToString("F3"));

        xmlWriter.WriteAttributeString("isCritic", launchData.isCritic.ToString());
        xmlWriter.WriteAttributeString("isJumping", launchData.isJumping.ToString());
        xmlWriter.WriteAttributeString("isImproved", launchData.isImproved.ToString());
        xmlWriter.WriteAttributeString("bonusType", launchData.bonusType.ToString());
        xmlWriter.WriteAttributeString("isSkill", launchData.isSkill.ToString());

        xmlWriter.WriteAttributeString("haveEffect", launchData.haveEffect.ToString());
        xmlWriter.WriteAttributeString("withAnimation", launchData.withAnimation.ToString());

        xmlWriter.WriteAttributeString("speed", launchData.speed.ToString("F3"));
        xmlWriter.WriteAttributeString("damage", launchData.damage.ToString("F3"));
        xmlWriter.WriteAttributeString("isClosedEffect", launchData.isClosedEffect.ToString());
        xmlWriter.WriteAttributeString("isUpForce", launchData.isUpForce.ToString());

        xmlWriter.WriteAttributeString("localDelay", launchData.localDelay.ToString("F3"));

        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("remoteDelay", launchData.remoteDelay.ToString("F3"));
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadEffectLaunch( bool isLocal )
    {
    }

    public void WriteParabolicLaunch(float clockTime, bool isLocal, int readStep, HeroParabolicLaunchData launchData, float tripTime = 0.0f)
    {
        xmlWriter.WriteStartElement( "s" + readStep ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LPLaunch.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RPLaunch.ToString() );
        }

        xmlWriter.WriteAttributeString( "time", clockTime.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("dir", launchData.direction.ToString("F3"));
        xmlWriter.WriteAttributeString("pos", launchData.position.ToString("F3"));

        xmlWriter.WriteAttributeString("isCritic", launchData.isCritic.ToString());
        xmlWriter.WriteAttributeString("isJumping", launchData.isJumping.ToString());
        xmlWriter.WriteAttributeString("isImproved", launchData.isImproved.ToString());
        xmlWriter.WriteAttributeString("bonusType", launchData.bonusType.ToString());
        xmlWriter.WriteAttributeString("isSkill", launchData.isSkill.ToString());
        xmlWriter.WriteAttributeString("isBlock", launchData.isBlock.ToString());

        xmlWriter.WriteAttributeString("haveEffect", launchData.haveEffect.ToString());
        xmlWriter.WriteAttributeString("withAnimation", launchData.withAnimation.ToString());

        xmlWriter.WriteAttributeString("speed", launchData.speed.ToString("F3"));
        xmlWriter.WriteAttributeString("damage", launchData.damage.ToString("F3"));

        xmlWriter.WriteAttributeString("localDelay", launchData.localDelay.ToString("F3"));

        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("remoteDelay", launchData.remoteDelay.ToString("F3"));
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadParabolicLaunch( bool isLocal )
    {
    }

    private void ReadBlock( bool isLocal )
    {
    }

    public void WriteBlock( bool isLocal, int readStep, Vector2 direction, float delay, float finalSpeedMovement, float timeClock, float tripTime = 0.0f )
    {
        xmlWriter.WriteStartElement( "s" + readStep ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LBlock.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RBlock.ToString() );
        }

        xmlWriter.WriteAttributeString("time", timeClock.ToString());
        xmlWriter.WriteAttributeString("dir", direction.ToString("F3"));
        xmlWriter.WriteAttributeString("finalSpeedMovement", finalSpeedMovement.ToString("F3"));
        xmlWriter.WriteAttributeString("delay", delay.ToString("F3"));

        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadClearance( bool isLocal )
    {
    }

    public void WriteClearance( bool isLocal, int readStep, int playerNumber, bool isDashing, HeroParabolicLaunchData launchData, float timeClock, float tripTime = 0.0f )
    {
        xmlWriter.WriteStartElement( "s" + readStep ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if ( isLocal )
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LClear.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString( "type", TraceType.RClear.ToString() );
        }

        xmlWriter.WriteAttributeString( "time", timeClock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "playerN", playerNumber.ToString());
        xmlWriter.WriteAttributeString( "pos", launchData.clearancePosition.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "isDashing", isDashing.ToString() );
        xmlWriter.WriteAttributeString( "dir", launchData.direction.ToString("F3") );
        xmlWriter.WriteAttributeString( "speed", launchData.speed.ToString() );
        xmlWriter.WriteAttributeString( "damage", launchData.damage.ToString() );
        xmlWriter.WriteAttributeString( "distance", launchData.distance.ToString() );
        xmlWriter.WriteAttributeString( "angle", launchData.angle.ToString() );

        xmlWriter.WriteAttributeString("localDelay", launchData.localDelay.ToString("F3"));

        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("remoteDelay", launchData.remoteDelay.ToString("F3"));
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    public void WriteBallBackStun( float clockTime, bool isLocal, int readStep, Vector3 velocity, Vector3 position, int launchApplyFrameDelay, float tripTime = 0.0f )
    {
        // Unlike the other writers, this one writes nothing until Initialize has run.
        if (init)
        {
            xmlWriter.WriteStartElement( "s" + readStep ); //Inicia la Etiqueta "s~" donde ~ = número paso

            if ( isLocal )
            {
                xmlWriter.WriteAttributeString( "type", TraceType.LBStun.ToString() );
            }
            else
            {
                // The remote variant stores the trip under "tripTime", not "trip" as the other
                // actions do, and writes it before "time".
                xmlWriter.WriteAttributeString( "type", TraceType.RBStun.ToString() );
                xmlWriter.WriteAttributeString( "tripTime", tripTime.ToString( "F3" ) );
            }

            xmlWriter.WriteAttributeString( "time", clockTime.ToString( "F3" ) );
            xmlWriter.WriteAttributeString( "velocity", velocity.ToString( "F3" ) );
            xmlWriter.WriteAttributeString("position", position.ToString("F3"));
            xmlWriter.WriteAttributeString( "launchApplyFrameDelay", launchApplyFrameDelay.ToString() );


            xmlWriter.WriteEndElement(); //Se cierra la etiqueta s~
        }
    }

    private void ReadBallBackStun( bool isLocal )
    {
    }

    /// <summary>
    /// Any missing or unparsable attribute is logged with the step name and file and then dropped,
    /// so replay continues with the next line.
    /// </summary>
    private void ReadJump( bool isLocal )
    {
        try
        {
            float delay = float.Parse(xmlReader.GetAttribute("delay"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

            if( isLocal )
            {
                // A local jump is not applied on its own. It waits in currentState until the next
                // NewMov enqueues it.
                currentState.doJump = true;
            }
            else
            {
                // Must run while the reader is still on the jump element, because the step number
                // comes from the current element name.
                int step = GetCurrentStep();
                float trip = float.Parse(xmlReader.GetAttribute("trip"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                heroNetwork.Rpc031Jump( step, trip, delay, heroCharacter.currentStamina );
            }
        }

        catch (Exception e)
        {
            if ( isLocal )
            {
                EditorTools.EditorDebug.Log( "Fail step " + xmlReader.LocalName + " in file: " + nameFileLocal + " Read Jump: " + e.Message );
            }
            else
            {
                EditorTools.EditorDebug.Log( "Fail step " + xmlReader.LocalName + " in file: " + nameFileRemote + " Read Jump: " + e.Message );
            }
        }
    }

    public void WriteJump( bool isLocal, int step, float delay, float clockTime, float tripTime = 0.0f )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LJump.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RJump.ToString() );
        }

        xmlWriter.WriteAttributeString( "time", clockTime.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("delay", delay.ToString("F3"));

        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadDash( bool isLocal )
    {
    }

    public void WriteDash( bool isLocal, int step, float delay, float clockTime, float tripTime = 0.0f ) //number es la iteración en la que iba
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LDash.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RDash.ToString());
        }

        xmlWriter.WriteAttributeString( "time", clockTime.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("delay", delay.ToString("F3"));

        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadGodBlessing( bool isLocal )
    {
    }

    public void WriteGodBlessing( bool isLocal, int step, float delay, float tripTime = 0.0f )   //number es la iteración en la que iba
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LGodBless.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RGodBless.ToString());
        }

        xmlWriter.WriteAttributeString( "time", PhotonNetwork.timeFloat.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("delay", delay.ToString("F3"));

        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadBallReception( bool isLocal )
    {
    }

    /// <summary>
    /// The "trip" and "client" attributes are written only for remote receptions.
    /// </summary>
    public void WriteBallReception(bool isLocal, int step, float clock, Vector3 direction, Vector3 position, float recoil, bool jumping, float delayExpected, float tripTime = 0.0f, int clientNumber = 0)
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LBallRec.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RBallRec.ToString());
        }
        xmlWriter.WriteAttributeString( "time", clock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("dir", direction.ToString("F3"));
        xmlWriter.WriteAttributeString("pos", position.ToString("F3"));
        xmlWriter.WriteAttributeString( "recoil", recoil.ToString( "F3" )  );
        xmlWriter.WriteAttributeString( "jumping", jumping.ToString()  );
        xmlWriter.WriteAttributeString("delay", delayExpected.ToString("F3"));

        if (!isLocal)
        {
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));
            xmlWriter.WriteAttributeString("client", clientNumber.ToString());
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadReceptionConfirm()
    {
    }

    /// <summary>
    /// isSend chooses between the two confirmation types. Replay only acts on ReceiveRecConfirm.
    /// </summary>
    public void WriteReceptionConfirm(bool isSend, int step, float clock, bool confirm, int playerNumber, int team)
    {
        xmlWriter.WriteStartElement("s" + step); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isSend)
        {
            xmlWriter.WriteAttributeString("type", TraceType.SendRecConfirm.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.ReceiveRecConfirm.ToString());
        }
        xmlWriter.WriteAttributeString("time", clock.ToString("F3"));
        xmlWriter.WriteAttributeString("confirm", confirm.ToString());
        xmlWriter.WriteAttributeString("playerNumber", playerNumber.ToString());
        xmlWriter.WriteAttributeString("team", team.ToString());

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }


    private void ReadSKillLaunch( bool isLocal )
    {
    }

    public void WriteSkillLaunch( int step, SkillData skillData )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if ( skillData.isLocal )
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LSkillLaunch.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString( "type", TraceType.RSkillLaunch.ToString() );
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadSkillEvent( bool isLocal )
    {
    }

    public void WriteSkillEvent( int step, SkillData skillData )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if ( skillData.isLocal )
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LSkillEvent.ToString() );
            xmlWriter.WriteAttributeString( "time", skillData.localClock.ToString( "F3" ) );
        }

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    /// <summary>
    /// Remote start lines add "tripFrames". delayFrames is written for both variants and defaults
    /// to 0.
    /// </summary>
    public void WriteDrunk( int step, float photonTime, bool isLocal, float drunkDelay, float duration, int delayFrames = 0, int tripFrames = 0)
    {
        xmlWriter.WriteStartElement("s" + step); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LDrunkStart.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RDrunkStart.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString("time", photonTime.ToString("F3"));
        xmlWriter.WriteAttributeString("drunkDelay", drunkDelay.ToString("F3"));
        xmlWriter.WriteAttributeString("duration", duration.ToString("F3"));
        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadDrunk( bool isLocal )
    {
    }

    public void WriteDrunkEnd( int step, bool isLocal, float time, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if ( isLocal )
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LDrunkEnd.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RDrunkEnd.ToString() );
            xmlWriter.WriteAttributeString( "tripFrames", tripFrames.ToString() );
        }

        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );
        xmlWriter.WriteAttributeString( "time", time.ToString( "F3" ) );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadDrunkEnd( bool isLocal )
    {
    }

    /// <summary>
    /// Only the remote stun start carries "tripFrames" and "remoteDelay".
    /// </summary>
    public void WriteStunStart( int step, float photonTime, bool isLocal, int delayFrames = 0, float remoteDelay = 0, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement("s" + step); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LStunStart.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RStunStart.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
            xmlWriter.WriteAttributeString( "remoteDelay", remoteDelay.ToString( "F3" ) );
        }

        xmlWriter.WriteAttributeString("time", photonTime.ToString("F3"));
        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadStunStart( bool isLocal )
    {
    }

    public void WriteStunEnd( int step, bool isLocal, float time, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement("s" + step); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LStunEnd.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RStunEnd.ToString() );
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());
        xmlWriter.WriteAttributeString("time", time.ToString("F3"));

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadStunEnd( bool isLocal )
    {
    }

    public void WriteSilence( int step, bool isLocal, float time, float duration, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LSilenceStart.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RSilenceStart.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", time.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "duration", duration.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadSilence( bool isLocal )
    {
    }

    public void WriteSilenceEnd( int step, bool isLocal, float time, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LSilenceEnd.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RSilenceEnd.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );
        xmlWriter.WriteAttributeString( "time", time.ToString( "F3" ) );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadSilenceEnd( bool isLocal )
    {
    }

    /// <summary>
    /// Only the remote variant carries "remoteDelay" and "tripFrames". The angles and duration are
    /// written for both.
    /// </summary>
    public void WriteFelled( int step, bool isLocal, float clock, float angleDir, float angleImpact, float duration, int delayFrames, float remoteDelay = 0, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LFelledStart.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RFelledStart.ToString());
            xmlWriter.WriteAttributeString( "remoteDelay", remoteDelay.ToString( "F3" ) );
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", clock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "angleDir", angleDir.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "angleImpact", angleImpact.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "duration", duration.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadFelled( bool isLocal )
    {
    }

    public void WriteFelledEnd( int step, bool isLocal, float time, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LFelledEnd.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RFelledEnd.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", time.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadFelledEnd( bool isLocal )
    {
    }

    /// <summary>
    /// The source position is written with the default Vector3 format, not "F3" like other vectors
    /// in the trace.
    /// </summary>
    public void WriteFear( int step, bool isLocal, float clock, Vector3 sourcePosition, float duration, int delayFrames, float remoteDelay = 0, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LFearStart.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RFearStart.ToString());
            xmlWriter.WriteAttributeString( "remoteDelay", remoteDelay.ToString( "F3" ) );
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", clock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "duration", duration.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );
        xmlWriter.WriteAttributeString( "sourcePosition", sourcePosition.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadFear( bool isLocal )
    {
    }

    public void WriteFearEnd( int step, bool isLocal, float time, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LFearEnd.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RFearEnd.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );
        xmlWriter.WriteAttributeString( "time", time.ToString( "F3" ) );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadFearEnd( bool isLocal )
    {
    }

    //--------------------------------------------------------------------------------------
    /// <summary> Función que escribe en el trace el inicio de Frost </summary>
    //--------------------------------------------------------------------------------------
    public void WriteFrost( int step, bool isLocal, float photonTime, float duration, float rootTime, float reduction, int maxStacks, int delayFrames, int tripFrames = 0, int currentStacks = 0 )
    {
        xmlWriter.WriteStartElement("s" + step); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LFrostStart.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RFrostStart.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString("time", photonTime.ToString("F3"));
        xmlWriter.WriteAttributeString("duration", duration.ToString("F3"));
        xmlWriter.WriteAttributeString("rootTime", rootTime.ToString("F3"));
        xmlWriter.WriteAttributeString("reduction", reduction.ToString("F3"));
        xmlWriter.WriteAttributeString("currentStacks", currentStacks.ToString());
        xmlWriter.WriteAttributeString("maxStacks", maxStacks.ToString());
        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadFrost( bool isLocal )
    {
    }

    //--------------------------------------------------------------------------------------
    /// <summary> Función que escribe en el trace el final de Frost </summary>
    //--------------------------------------------------------------------------------------
    public void WriteFrostEnd(int step, bool isLocal, float photonTime, int delayFrames, int tripFrames = 0)
    {
        xmlWriter.WriteStartElement("s" + step); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LFrostEnd.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RFrostEnd.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());
        xmlWriter.WriteAttributeString("time", photonTime.ToString("F3"));

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadFrostEnd( bool isLocal )
    {
    }

    /// <summary>
    /// The "time" written here is the network time at writing.
    /// </summary>
    public void WriteRoot( int step, bool isLocal, float clock, float duration, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement("s" + step); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LRootStart.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RRootStart.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());
        xmlWriter.WriteAttributeString("time", PhotonNetwork.timeFloat.ToString("F3"));
        xmlWriter.WriteAttributeString("duration", duration.ToString("F3"));

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadRoot( bool isLocal )
    {
    }

    public void WriteRootEnd(int step, bool isLocal, float clock, int delayFrames, int tripFrames = 0)
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LRootEnd.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RRootEnd.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());
        xmlWriter.WriteAttributeString("time", clock.ToString("F3"));

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadRootEnd( bool isLocal )
    {
    }

    /// <summary>
    /// Weak has no local or remote variant, so it is always written as WeakStart and stamped with
    /// the network time.
    /// </summary>
    public void WriteWeak( int step, float duration )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        xmlWriter.WriteAttributeString("type", TraceType.WeakStart.ToString());
        xmlWriter.WriteAttributeString("time", PhotonNetwork.timeFloat.ToString("F3"));
        xmlWriter.WriteAttributeString( "duration", duration.ToString("F3" ) );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadWeak()
    {
    }

    public void WriteWeakEnd( int step )
    {
        xmlWriter.WriteStartElement("s" + step); //Inicia la Etiqueta "s~" donde ~ = número paso

        xmlWriter.WriteAttributeString("type", TraceType.WeakEnd.ToString());
        xmlWriter.WriteAttributeString("time", PhotonNetwork.timeFloat.ToString("F3"));

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadWeakEnd()
    {
    }

    public void WriteModified( int step, bool isLocal, float clock, float strenght, float agility, float intellect, float endurance, float duration, int delayFrames, int tripFrames = 0)
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LModifiedStart.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RModifiedStart.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", clock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "strenght", strenght.ToString("F3" ) );
        xmlWriter.WriteAttributeString( "agility", agility.ToString("F3" ) );
        xmlWriter.WriteAttributeString( "intellect", intellect.ToString("F3" ) );
        xmlWriter.WriteAttributeString( "endurance", endurance.ToString("F3" ) );
        xmlWriter.WriteAttributeString( "duration", duration.ToString( "F3" ) );
        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadModified( bool isLocal )
    {
    }

    public void WriteModifiedEnd(int step, bool isLocal, float clock, int delayFrames, int tripFrames = 0)
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LModifiedEnd.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RModifiedEnd.ToString());
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString("time", clock.ToString("F3"));
        xmlWriter.WriteAttributeString("delayFrames", delayFrames.ToString());

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadModifiedEnd( bool isLocal )
    {
    }

    public void WriteSlow( int step, bool isLocal, float clock, float duration, float coef, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LSlowStart.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RSlowStart.ToString() );
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", clock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "duration", duration.ToString("F3" ) );
        xmlWriter.WriteAttributeString( "coef", coef.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadSlow( bool isLocal )
    {
    }

    public void WriteSlowEnd(int step, bool isLocal, float clock, int delayFrames, int tripFrames = 0)
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if ( isLocal )
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LSlowEnd.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RSlowEnd.ToString() );
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", clock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadSlowEnd( bool isLocal )
    {
    }

    public void WriteAccelerate( int step, bool isLocal, float clock, float duration, float coef, int delayFrames, int tripFrames = 0 )
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LAccelerateStart.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RAccelerateStart.ToString() );
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", clock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "duration", duration.ToString("F3" ) );
        xmlWriter.WriteAttributeString( "coef", coef.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadAccelerate( bool isLocal )
    {
    }

    public void WriteAccelerateEnd(int step, bool isLocal, float clock, int delayFrames, int tripFrames = 0)
    {
        xmlWriter.WriteStartElement( "s" + step ); //Inicia la Etiqueta "s~" donde ~ = número paso

        if (isLocal)
        {
            xmlWriter.WriteAttributeString( "type", TraceType.LAccelerateEnd.ToString() );
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RAccelerateEnd.ToString() );
            xmlWriter.WriteAttributeString("tripFrames", tripFrames.ToString());
        }

        xmlWriter.WriteAttributeString( "time", clock.ToString( "F3" ) );
        xmlWriter.WriteAttributeString( "delayFrames", delayFrames.ToString() );

        xmlWriter.WriteEndElement();        //Se cierra la etiqueta s~
    }

    private void ReadAccelerateEnd( bool isLocal )
    {
    }


    //--------------------------------------------------------------------
    // Método para leer el fichero y traceo

    public void LoadReadFile( bool local, out XmlReader reader )
    {
        // The file name must match the one used when writing. Player 2 read on client 1 opens
        // "TraceRemotePlayer2Client1.xml", and the local file is "TraceLocalPlayer2.xml". Both are
        // relative paths, so they resolve against the process working directory.
        nameFileRemote = "TraceRemotePlayer" + playerNumber.ToString() + "Client" + clientNumber + ".xml";      //Nombre del Fichero del player remoto
        nameFileLocal = "TraceLocalPlayer" + playerNumber.ToString() + ".xml";      //Nombre del Fichero del player local

        if ( local == true)
        {
            reader = XmlReader.Create( nameFileLocal ); //Guardar el fichero en una variable
        }
        else
        {
            reader = XmlReader.Create( nameFileRemote ); //Guardar el fichero en una variable
        }

        // Opening any trace for reading switches this component to read mode, including the call
        // from GetFileTime. After that, FixedUpdate replays it, and OnDestroy closes the reader
        // instead of finishing a write file.
        isWrite = false;
    }

    //Método para finalizar el fichero
    public void SaveTrace()
    {
        // The writer is cleared after closing, so OnDestroy and OnApplicationQuit can both call
        // this and only the first call writes anything.
        if (xmlWriter != null)
        {
            //Aquí escribirá la etiqueta de cierre player/motor       
            xmlWriter.WriteEndElement();        //Cerrará la etiqueta del player
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();
            xmlWriter = null;
        }
    }

    //Método para guardar toda la traza en el fichero si el player cambia de escena o cierra el juego
    void OnDestroy()
    {
        //Además de la competencia de la destrucción del juego se incluye tambien la de la destrucción del personaje
        //por si se abandona la partida antes de que se termine la traza

        if ( isWrite == true ) //Si es escritura
        {
            SaveTrace();
        }
        else
        {
            if (xmlReader != null)
            {
                xmlReader.Close();
            }
        }
    }

    void OnApplicationQuit() //Si sales del juego da igual que hayas creado la partida, que quieras o no quieras crear la partida
    {
        //Además de la competencia de la destrucción del juego se incluye tambien la de la destrucción del personaje
        //por si se abandona la partida antes de que se termine la traza

        if (isWrite == true) //Si es escritura
        {
            SaveTrace();
        }
        else
        {
            if (xmlReader != null)
            {
                xmlReader.Close();
            }
        }
    }

    //Métodos de comprobación

    void DebugCurrentSteep()
    {
        if ( xmlReader == null )
        {
            EditorTools.EditorDebug.Log( "Es null" );
        }
        else
        {
            string currentStep = string.Empty;

            currentStep += "Name: " + xmlReader.Name;

            for ( int i = 0; i < xmlReader.AttributeCount; i++ )
            {
                currentStep += "; " + xmlReader.GetAttribute( i );
            }

            EditorTools.EditorDebug.Log( currentStep );
        }
    }

    /// <summary>
    /// Step elements are named "s" followed by the step number, so "s42" gives 42. The root, the
    /// Player element and end of file give 0.
    /// </summary>
    public int GetCurrentStep()
    {

        if (xmlReader.EOF)
        {
            return 0;
        }

        if (xmlReader.LocalName == "Data" || xmlReader.LocalName == "Player")
        {
            return 0;
        }
        else
        {
            // Remove(0, 1) drops the leading "s". A name whose remainder is not an integer makes
            // Int32.Parse throw.
            return Int32.Parse(xmlReader.LocalName.Remove(0, 1));
        }
    }
}
