/*
 * Records ball events into an XML trace file, or replays such a file, depending on the trace mode
 * read in Awake. Initialize must run first: it builds the file name, then either opens a writer
 * with a "Data" root or opens a reader, and sets init. In write mode, callers use the Write
 * methods, and each call appends one self-closing element named "s" plus a step number, holding a
 * type and timing attributes. In read mode, FixedUpdate calls ReadNextLine, which walks the
 * elements and hands each one to ApplyLane once its photonTime, shifted by initialTime and
 * unsyncronizedTime, is due. OnDestroy and OnApplicationQuit close whichever stream the mode
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Reflection.Emit;

using UnityEngine;
using EditorTools;
using System.Globalization;
using Newtonsoft.Json;

public class OnlineBallTrace : MonoBehaviour
{
    /// <summary>
    /// Step kinds stored in each element's "type" attribute and parsed back with Enum.Parse. The L
    /// and R prefixes match the isLocal true and false branches of the Write methods.
    /// </summary>
    private enum TraceType { None, Movement, LService, RService, LInfoService, RInfoService, LBallImpact, RBallImpact, LReflect, RReflect, RStop, LModSpeed, RModSpeed }

    private BallController ballController = null;
    private BallNetwork ballNetwork = null;

    /// <summary>
    /// Set once in Awake and read by Initialize, FixedUpdate and the destroy and quit handlers. It
    /// chooses between recording and replaying for the object's whole life.
    /// </summary>
    private bool writeMode = false;

    private string nameFile;
    private int client;
    /// <summary>
    /// Counter for the Write methods that do not take a step from the caller. It is incremented
    /// before use, so the first such element is "s1".
    /// </summary>
    private int currentStep;
    private bool failedLoad = false;
    /// <summary>
    /// True while xmlReader rests on a step that is not yet due, with its time already in
    /// nextStepTime. ReadNextLine retries that step on later fixed updates before reading further.
    /// </summary>
    private bool pendingExecution = false;
    /// <summary>
    /// Guards FixedUpdate and some Write methods until Initialize has opened a stream. ReadNextLine
    /// clears it at end of file, which stops replay.
    /// </summary>
    private bool init = false;

    /// <summary>
    /// Photon time that replay treats as time zero. GetFileTime sets it from the file.
    /// </summary>
    public float initialTime = 0f;
    /// <summary>
    /// Extra offset in seconds added to every step time during replay.
    /// </summary>
    public float unsyncronizedTime = 0f;

    private float nextStepTime = 0f;

    private Transform myTransform;
    private XmlReader xmlReader;
    private XmlWriter xmlWriter;
    protected JsonSerializerSettings jsonSettings;

    void Awake()
    {
        // Runs before Initialize, which depends on this flag to choose between creating a writer
        // and opening a reader.
        writeMode = GameNetworkManager.Instance.GameSettings.GameNetworkSettings.traceMode == GameNetworkManager.Settings.TraceMode.Write;
    }

    public int GetClient()
    {
        return client;
    }

    public void Initialize(BallController ballCont, BallVisual ballVis, int currentClient = 0)
    {
        nameFile = "TraceBall";
        ballController = ballCont;

        jsonSettings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Serialize };


        // With currentClient 0, the file name comes from the settings and the client field stays
        // 0. For example, offline gives "TraceBallClient1", and online as player 2 gives
        // "TraceBallClient2". A nonzero value such as 3 is stored and gives "TraceBallClient3".
        if (currentClient == 0)
        {
            if (GameNetworkManager.Instance.GameSettings.GameNetworkSettings.onlineMode == false)
            {
                nameFile += "Client1";
            }
            else
            {
                nameFile += "Client" + GameNetworkManager.Instance.GetPlayerNumber();
            }
        }
        else
        {
            client = currentClient;
            nameFile += "Client" + client;
        }

        if (writeMode == true)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("\t");

            // The path is relative, so the ".xml" file lands in the process working directory. The
            // Data element opened here is closed only when SaveTrace closes the writer.
            xmlWriter = XmlWriter.Create(nameFile + ".xml", settings);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("Data");
        }
        else
        {
            LoadReadFile(out xmlReader);
        }

        myTransform = transform;

        init = true;
    }

    /// <summary>
    /// Opens a separate reader on the same file and scans forward past nodes with no type and past
    /// Movement steps. It stops at the first other step, including info steps that replay ignores.
    /// It stores that step's photonTime in initialTime and also returns it, or returns -1 if the
    /// file ends first.
    /// </summary>
    public float GetFileTime()
    {
        XmlReader aux;
        LoadReadFile(out aux);

        TraceType currentStepType = TraceType.None;

        while (currentStepType == TraceType.None || currentStepType == TraceType.Movement)
        {
            aux.Read();

            if (aux.EOF)
                return -1f;

            // Skips whitespace, the XML declaration and the Data root, since none of them carry a
            // type attribute.
            if (aux.LocalName != string.Empty && aux.LocalName != "Data" && aux.LocalName != "xml")
            {
                string localName = aux.GetAttribute("type");

                if (localName != string.Empty && localName != null)
                    currentStepType = (TraceType)Enum.Parse(typeof(TraceType), localName);
            }
        }
        string str = aux.GetAttribute("photonTime");

        initialTime = float.Parse(str, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);

        float result = float.Parse(aux.GetAttribute("photonTime"), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

        return result;
    }

    /// <summary>
    /// Keeps only the first reference it is given; later calls are ignored once a network is set.
    /// </summary>
    public void SetBallNetwork(BallNetwork ballNetworkParam)
    {
        if (ballNetwork == null)
        {
            ballNetwork = ballNetworkParam;
        }
    }

    int numFrame = 0;

    void FixedUpdate()
    {
        numFrame++;
        if (init)
        {
            if (!writeMode)
                ReadNextLine();
        }
    }

    /// <summary>
    /// Handles at most one waiting step per call. A step is due when photonTime - initialTime +
    /// unsyncronizedTime &lt;= Time.time. For example, with initialTime 100, offset 0.5 and
    /// photonTime 103.2, it runs once Time.time reaches 3.7. Steps that are already due are applied
    /// in the same call until one in the future is found, which leaves the reader parked on it.
    /// </summary>
    void ReadNextLine()
    {
        if (!failedLoad && !xmlReader.EOF)
        {
            if (pendingExecution)
            {
                // The name check keeps a reader that has stopped on a nameless node from parsing a
                // missing type.
                if ((nextStepTime - initialTime + unsyncronizedTime) <= Time.time && xmlReader.Name != string.Empty)
                {
                    string localName = xmlReader.GetAttribute("type");
                    TraceType stepType = (TraceType)Enum.Parse(typeof(TraceType), localName);
                    ApplyLane(stepType);
                    pendingExecution = false;
                }
            }

            while (!xmlReader.EOF && !pendingExecution)
            {
                xmlReader.Read();

                // Only step elements pass this filter: whitespace, the declaration and the Data
                // root are skipped.
                if (xmlReader.LocalName != string.Empty && xmlReader.LocalName != "xml" && xmlReader.LocalName != "Data")
                {
					TraceType currentStepType = (TraceType)Enum.Parse(typeof(TraceType), xmlReader.GetAttribute("type"));

					// Info service steps fail this check, so they neither set nextStepTime nor
					// stop the loop.
					if(CheckIgnoreRules(currentStepType))
					{
						if(!pendingExecution)
						{
							// If the parse fails, TryParse sets nextStepTime to 0. With a positive
							// initialTime, the step then counts as due at once.
							if(!float.TryParse(xmlReader.GetAttribute("photonTime"), out nextStepTime))
							{
								Debug.LogError("Error al leer el real time para el siguiente paso");
							}
						}
						if(nextStepTime - initialTime + unsyncronizedTime <= Time.time)
						{
							ApplyLane(currentStepType);
						}
						else
						{
							pendingExecution = true;
						}
					}
                }
            }
            // At end of file, clearing init stops FixedUpdate from calling this method again.
            if (xmlReader.EOF)
            {
                init = false;
            }
        }
    }

	//Regla que indica que un trace no se ejecuta
	private bool CheckIgnoreRules(TraceType currentAction)
	{
		// Every type other than the two info service types returns true.
		bool execute = true;
        switch (currentAction)
        {
		    case TraceType.LInfoService:
			    execute=false;
			    break;
            case TraceType.RInfoService:
                execute = false;
                break;
        }
        return execute;
	}

    /// <summary>
    /// Maps each step type to its handler. None, LInfoService and RInfoService match no case and do
    /// nothing.
    /// </summary>
    void ApplyLane(TraceType currentAction)
    {
        switch (currentAction)
        {
            case TraceType.Movement:
                ReadBallNewMovement();
                break;
            case TraceType.LService:
                ReadServe(true);
                break;
            case TraceType.RService:
                ReadServe(false);
                break;
            case TraceType.LBallImpact:
                ReadGoalImpact(true);
                break;
            case TraceType.RBallImpact:
                ReadGoalImpact(false);
                break;
            case TraceType.LReflect:
                ReadReflect(true);
                break;
            case TraceType.RReflect:
                ReadReflect(false);
                break;
            case TraceType.RStop:
                ReadBallStop();
                break;
            case TraceType.LModSpeed:
                ReadModSpeed(true);
                break;
            case TraceType.RModSpeed:
                ReadModSpeed(false);
                break;
        }
    }

    void ReadBallNewMovement()
    {
        // Movement steps restore the recorded position directly on the transform.
        myTransform.position = ParseVector3(xmlReader.GetAttribute("position"));
    }

    /// <summary>
    /// Unlike the other Write methods, this one takes the step number from the caller and leaves
    /// currentStep alone. Its "s" names can therefore repeat or interleave with the internal count.
    /// It writes nothing before Initialize has run.
    /// </summary>
    public void WriteBallNewMovement(int step, Vector3 position, Vector3 velocity, string type)
    {
        if (init)
        {
            xmlWriter.WriteStartElement("s" + step);
            xmlWriter.WriteAttributeString("type", TraceType.Movement.ToString());
            // Records Photon time for replay timing, plus local game time and real time since
            // startup for comparison. All three use three decimals.
            xmlWriter.WriteAttributeString("photonTime", PhotonNetwork.timeFloat.ToString("F3"));
            xmlWriter.WriteAttributeString("realTime", Time.time.ToString("F3"));
            xmlWriter.WriteAttributeString("realtimeSinceStartup", Time.realtimeSinceStartup.ToString("F3"));
            xmlWriter.WriteAttributeString("position", position.ToString("F3"));
            xmlWriter.WriteAttributeString("velocity", velocity.ToString("F3"));
            xmlWriter.WriteAttributeString("MovType", type);
            xmlWriter.WriteEndElement();
        }
    }

    /// <summary>
    /// Increments currentStep only when init is set. The time attributes written here are the given
    /// start and end times, not photonTime.
    /// </summary>
    public void WriteBallStop(Vector3 controllerPos, Vector3 controllerVelocity, int controllerDelay, Vector3 visualPos, Vector3 visualSpeed, int visualDelay, float startTime, float endTime)
    {
        if (init)
        {
            currentStep++;
            xmlWriter.WriteStartElement("s" + currentStep);
            xmlWriter.WriteAttributeString("type", TraceType.RStop.ToString());
            xmlWriter.WriteAttributeString("startTime", startTime.ToString("F3"));
            xmlWriter.WriteAttributeString("endTime", endTime.ToString("F3"));
            xmlWriter.WriteAttributeString("cPos", controllerPos.ToString("F3"));
            xmlWriter.WriteAttributeString("cVel", controllerVelocity.ToString("F3"));
            xmlWriter.WriteAttributeString("cDelay", controllerDelay.ToString());
            xmlWriter.WriteAttributeString("vPos", visualPos.ToString("F3"));
            xmlWriter.WriteAttributeString("vVel", visualSpeed.ToString("F3"));
            xmlWriter.WriteAttributeString("vDelay", visualDelay.ToString());
            xmlWriter.WriteEndElement();
        }
    }

    void ReadBallStop()
    {
    }

    /// <summary>
    /// When execution is false, it writes an LService or RService step, and the remote case also
    /// records the remote delay and trip time. When execution is true, it writes an info step,
    /// which replay skips.
    /// </summary>
    public void WriteServe(bool execution, bool isLocal, int goal, float distance, float angle, float localDelayTime, float remoteDelayTime = 0, float tripTime = 0)
    {
        currentStep++;

        xmlWriter.WriteStartElement("s" + currentStep);

        if (execution == false)
        {
            if (isLocal)
            {
                xmlWriter.WriteAttributeString("type", TraceType.LService.ToString());
            }
            else
            {
                xmlWriter.WriteAttributeString("type", TraceType.RService.ToString());
                xmlWriter.WriteAttributeString("remotedelayTime", remoteDelayTime.ToString("F3"));
                xmlWriter.WriteAttributeString("tripTime", tripTime.ToString("F3"));
            }
            
        }
        else
        {
            if (isLocal)
            {
                xmlWriter.WriteAttributeString("type", TraceType.LInfoService.ToString());
            }
            else
            {
                xmlWriter.WriteAttributeString("type", TraceType.RInfoService.ToString());
            }
        }

        xmlWriter.WriteAttributeString("photonTime", PhotonNetwork.timeFloat.ToString("F3"));
        xmlWriter.WriteAttributeString("realTime", Time.time.ToString("F3"));
        xmlWriter.WriteAttributeString("realtimeSinceStartup", Time.realtimeSinceStartup.ToString("F3"));
        xmlWriter.WriteAttributeString("goal", goal.ToString());
        xmlWriter.WriteAttributeString("distance", distance.ToString("F3"));
        xmlWriter.WriteAttributeString("angle", angle.ToString("F3"));
        xmlWriter.WriteAttributeString("localdelayTime", localDelayTime.ToString("F3"));


        xmlWriter.WriteEndElement();
    }

    void ReadServe(bool isLocal)
    {
    }

    /// <summary>
    /// Takes the clock to record as photonTime from the caller instead of reading Photon time here.
    /// Only the remote variant records tripTime.
    /// </summary>
    public void WriteReflect(float clock, bool isLocal, int player, int team, Vector3 newPosition, Vector2 newDirection, Vector3 newVelocity, Vector3 newGravity, ModifierData.BallState ballState, int otherLaunchApplyDelay, ModifierData ballModifierData, float tripTime = 0f)
    {
        currentStep++;
        xmlWriter.WriteStartElement("s" + currentStep);

        xmlWriter.WriteAttributeString("photonTime", clock.ToString("F3"));
        xmlWriter.WriteAttributeString("realTime", Time.time.ToString("F3"));
        xmlWriter.WriteAttributeString("realtimeSinceStartup", Time.realtimeSinceStartup.ToString("F3"));

        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LReflect.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RReflect.ToString());
            xmlWriter.WriteAttributeString("tripTime", tripTime.ToString("F3"));
        }

        xmlWriter.WriteAttributeString("player", player.ToString());
        xmlWriter.WriteAttributeString("team", team.ToString());
        xmlWriter.WriteAttributeString("newPosition", newPosition.ToString("F3"));
        xmlWriter.WriteAttributeString("newDirection", newDirection.ToString("F3"));
        xmlWriter.WriteAttributeString("newVelocity", newVelocity.ToString("F3"));
        xmlWriter.WriteAttributeString("newGravity", newGravity.ToString("F3"));
        xmlWriter.WriteAttributeString("ballState", ballState.ToString());
        xmlWriter.WriteAttributeString("otherLaunchApplyDelay", otherLaunchApplyDelay.ToString());

        // Writes the list's ToString result, not its individual entries.
        xmlWriter.WriteAttributeString("listSpeedCoefModification", ballModifierData.listSpeedCoefModification.ToString());

        xmlWriter.WriteEndElement();
    }

    private void ReadReflect(bool isLocal)
    {
    }
    
    /// <summary>
    /// Records the modifier state with the given clock as photonTime. Only the remote variant adds
    /// tripTime. Several vectors here use the default ToString rather than "F3".
    /// </summary>
    public void WriteModSpeed(bool isLocal, float clock, ModifierData ballModifierData, float tripTime = 0f)
    {
        currentStep++;

        xmlWriter.WriteStartElement("s" + currentStep);
        xmlWriter.WriteAttributeString("photonTime", clock.ToString("F3"));
        
        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LModSpeed.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RModSpeed.ToString());
            xmlWriter.WriteAttributeString("tripTime", tripTime.ToString("F3"));
        }

        xmlWriter.WriteAttributeString("isBallUp", ballModifierData.isBallUp.ToString());
        xmlWriter.WriteAttributeString("direcion", ballModifierData.direction.ToString());
        xmlWriter.WriteAttributeString("decreasingAngle", ballModifierData.decreasingAngle.ToString("F3"));
        xmlWriter.WriteAttributeString("position", ballModifierData.position.ToString());
        xmlWriter.WriteAttributeString("velocity", ballModifierData.velocity.ToString());
        xmlWriter.WriteAttributeString("gravity", ballModifierData.gravity.ToString());
        xmlWriter.WriteAttributeString("otherLaunchApplyDelay", ballModifierData.launchApplyFrameDelay.ToString());

        xmlWriter.WriteAttributeString("finalSpeedCoef", ballModifierData.listSpeedCoefModification.ToString());

        xmlWriter.WriteEndElement();
    }

    private void ReadModSpeed(bool isLocal)
    {
    }



    /// <summary>
    /// Writes an LBallImpact or RBallImpact step. hp, shield and damage use one decimal, and only
    /// remote impacts add the "trip" attribute.
    /// </summary>
    public void WriteGoalImpact(float clock, bool isLocal, int goal, Vector3 position, float hp, float shield, float damage, bool isCritic, int launchApplyFrameDelay, bool serve, bool isFake, float tripTime = 0f)
    {
        currentStep++;
        xmlWriter.WriteStartElement("s" + currentStep);
        if (isLocal)
        {
            xmlWriter.WriteAttributeString("type", TraceType.LBallImpact.ToString());
        }
        else
        {
            xmlWriter.WriteAttributeString("type", TraceType.RBallImpact.ToString());
        }

        xmlWriter.WriteAttributeString("photonTime", clock.ToString("F3"));
        xmlWriter.WriteAttributeString("goal", goal.ToString());
        xmlWriter.WriteAttributeString("position", position.ToString("F3"));
        xmlWriter.WriteAttributeString("hp", hp.ToString("F1"));
        xmlWriter.WriteAttributeString("shield", shield.ToString("F1"));
        xmlWriter.WriteAttributeString("damage", damage.ToString("F1"));
        xmlWriter.WriteAttributeString("isCritic", isCritic.ToString());
        xmlWriter.WriteAttributeString("serve", serve.ToString());
        xmlWriter.WriteAttributeString("isFake", isFake.ToString());
        xmlWriter.WriteAttributeString("launchApplyFrameDelay", launchApplyFrameDelay.ToString());

        if (isLocal == false)
            xmlWriter.WriteAttributeString("trip", tripTime.ToString("F3"));

        xmlWriter.WriteEndElement();
    }

    private void ReadGoalImpact(bool isLocal)
    {
    }

    /// <summary>
    /// Creates a new reader for the file on each call, so GetFileTime's scan leaves xmlReader's
    /// position untouched.
    /// </summary>
    public void LoadReadFile(out XmlReader reader)
    {
        reader = XmlReader.Create(nameFile + ".xml");
    }

    /// <summary>
    /// Closing the writer ends the open Data element and flushes the file. It does nothing if
    /// Initialize never ran.
    /// </summary>
    public void SaveTrace()
    {
        if (init)
        {
            xmlWriter.Close();
        }
    }

    /// <summary>
    /// Closes the stream that matches the mode. OnApplicationQuit below does the same work.
    /// </summary>
    void OnDestroy()
    {
        if(writeMode == true)
        {
            SaveTrace();
        }
        else
        {
            xmlReader.Close();
        }
    }

    void OnApplicationQuit()
    {
        if(writeMode == true)
        {
            SaveTrace();
        }
        else
        {
            xmlReader.Close();
        }
    }

    public static Vector3 ParseVector3(string vector)
    {
        // A null or empty input logs an error and yields the zero vector instead of throwing.
        if (vector == null || vector == string.Empty)
        {
            Debug.LogError("Invalid vector to parse: " + vector);
            return Vector3.zero;
        }

        // Drops the first and last characters, the parentheses of Vector3.ToString, then splits on
        // commas. For example, "(1.000, 2.500, -3.000)" gives 1, 2.5 and -3. float.Parse uses the
        // invariant culture.
        string[] vectorStrings = vector.Substring(1, vector.Length - 2).Split(',');
        float x = float.Parse(vectorStrings[0], CultureInfo.InvariantCulture);
        float y = float.Parse(vectorStrings[1], CultureInfo.InvariantCulture);
        float z = float.Parse(vectorStrings[2], CultureInfo.InvariantCulture);

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Expects the "(x, y)" form that Vector2.ToString gives and parses both parts with
    /// float.Parse's default culture.
    /// </summary>
    public static Vector2 ParseVector2(string vector)
    {
        string[] vectorStrings = vector.Substring(1, vector.Length - 2).Split(',');
        float x = float.Parse(vectorStrings[0]);
        float y = float.Parse(vectorStrings[1]);

        return new Vector2(x, y);
    }

    /// <summary>
    /// Logs the current node's name followed by its attribute values, separated by semicolons.
    /// </summary>
    void DebugCurrentSteep()
    {
        if(xmlReader == null)
        {
            EditorDebug.Log("Es null");
        }
        else
        {
            string debugMessage = string.Empty;
            debugMessage += "Name: " + xmlReader.Name;

            for (int i = 0; i < xmlReader.AttributeCount; i++)
            {
                debugMessage += "; " + xmlReader.GetAttribute(i);
            }
            EditorTools.EditorDebug.Log(debugMessage);
        }
    }

    /// <summary>
    /// Returns the number after the "s" prefix of the current element, so "s12" gives 12. It
    /// returns 0 at end of file or when the reader is on a Data or Player element.
    /// </summary>
    public int GetCurrentStep()
    {
        if (xmlReader.EOF)
            return 0;

        if (xmlReader.LocalName == "Data" || xmlReader.LocalName == "Player")
            return 0;

        return int.Parse(xmlReader.LocalName.Remove(0,1));
    }
}
