/*
 * Configures log4net from an XML file under the Unity data path and forwards five level-specific
 * methods to one shared logger. It logs events at debug level, starting from the first
 * GameInitializing event. A log4net appender sends rendered messages to the Unity console,
 * choosing the console call by level.
 */
namespace Zallelia.Mynos.Systems {
  using System;
  using System.IO;
  using UnityEngine;
  using log4net;
  using log4net.Config;
  using Zallelia.Mynos;

  public class LogSystem : MynosSystem {
    private static readonly ILog logger = LogManager.GetLogger(typeof(LogSystem));

		private bool gameStarted = false;

		public override void InitSystem(IGame game) {
			base.InitSystem(game);

			// Configuration is loaded before the version line below so that line reaches the
			// configured appenders.
			XmlConfigurator.Configure(new FileInfo(UnityEngine.Application.dataPath + "/Plugins/log4net.xml"));
			game.EventManager.RegisterListener(OnEvent);
			this.Info(String.Format("Mynos Framework Version {0}", VersionInfo.FrameworkVersion));
		}
    
    public void Debug(string msg) {
      logger.Debug(msg);
    }

    public void Error(string msg) {
      logger.Error(msg);
    }
    
    public void Fatal(string msg) {
      logger.Fatal(msg);
    }

    public void Info(string msg) {
      logger.Info(msg);
    }

    public void Warn(string msg) {
      logger.Warn(msg);
    }

		/// <summary>
		/// Events are dropped until GameInitializing arrives; that event and every later event are
		/// logged at debug level.
		/// </summary>
		private void OnEvent(MynosEvent e)
		{
			if (gameStarted) {
				Debug (e.ToString ());
			} else {
				// EventType can hold other types, so it is type-checked before the cast.
				if (e.EventType is MynosEventType) {
					if ((MynosEventType)e.EventType == MynosEventType.GameInitializing) {
						gameStarted = true;
						Debug (e.ToString ());
					}
				}
			}
		}

  }
}
namespace Zallelia.Mynos.Systems.Logging {
  using UnityEngine;
  using Zallelia.Mynos;
  using log4net;
  using log4net.Appender;
  using log4net.Core;
  using log4net.Layout;

  /// <summary>
  /// A <see cref="ConsoleAppender"/> for log4net, which outputs to Unitys <see cref="Debug"/> class.
  /// </summary>
  public class ConsoleAppender : AppenderSkeleton {
    
    protected override void Append(LoggingEvent loggingEvent) {
      string s = this.RenderLoggingEvent(loggingEvent);

      // Levels compare by severity: Error and above, such as Fatal, use LogError, Warn uses
      // LogWarning, and anything lower uses Log.
      if (loggingEvent.Level >= Level.Error)
        Debug.LogError(s);
      else if (loggingEvent.Level >= Level.Warn)
        Debug.LogWarning(s);
      else
        Debug.Log(s);
    }
  }
}
