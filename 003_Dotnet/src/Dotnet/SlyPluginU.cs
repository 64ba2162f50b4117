using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dotnet
{
	/// <summary>
	/// Класс для предоставления доступа к плагину через внешние функции.
	/// Плагин должен субклассировать класс SlyPlugin, 
	/// размеченый атрибутом PluginClass. 
	/// </summary>
	public class SlyPluginU
	{
		//Публичные методы, вызываемые Сатурном.
		//Параметры описаны в классе SlyPlugin.

		#region dll functions

		private string slyModuleName="";
		/// <summary>
		/// plug and asm are static, so each Open replaces them, while modules keeps one plugin per
		/// rootModulePath.
		/// </summary>
		private static SlyPlugin plug;
		private static System.Reflection.Assembly asm;

		public SlyPluginU()
		{
		}

		public unsafe static void SetModule(char *moduleName)
		{
			// Applies to the most recently opened plugin, not to one looked up by path. Open must
			// run first or plug is null.
			plug.moduleName = Marshal.PtrToStringAnsi((IntPtr)moduleName);
		}

		/// <summary>
		/// Maps rootModulePath to its plugin. Every forwarding call looks up by this key, and a
		/// missing key gives null, so the call throws NullReferenceException.
		/// </summary>
		private static Hashtable modules=new Hashtable();

		/// <summary>
		/// The reverse of PluginManual.ToPU: IsData 1 means a value, and anything else means the
		/// address of an ANSI string.
		/// </summary>
		public static PluginManual ToPM(PluginManualU pu)
		{
			PluginManual r=new PluginManual();
			r.Init();

			r.Count=pu.Count;

			for(int i=0;i<4;i++)
				if(pu.IsData[i]==1)
				{
					r.IsData[i]=true;
					// The explicit IntPtr-to-int conversion throws OverflowException when the
					// pointer-sized value is outside the int range.
					r.Data[i]=(int)pu.Data[i];
				}
				else
				{
					r.IsData[i]=false;
					try
					{
						// A failed read leaves the slot as empty text instead of aborting the
						// conversion.
						r.Str[i]=Marshal.PtrToStringAnsi(pu.Data[i]);
					}
					catch
					{
						r.Str[i]="";
					}
				}

			return r;
		}

		/// <summary>
		/// Запуск плагина (действия) по его имени.
		/// </summary>
		/// <param name="Params">Параметры вызова.</param>
		/// <param name="WParam">Тип действия (Сатурн.h):
		/// wActionDefault=0 действия по умолчанию,
		/// wActionResetPrepare=1 действия по прерыванию основной команды,
		/// wActionReset=2 действия по сбросу ТС,
		/// wActionCrash=3 действия для записи сбоя.
		/// </param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public static void ActionManual(PluginManualU Params,uint WParam,string rootModulePath)
		{
			//Определяем тип параметра.
			try
			{
				PluginManual pm=ToPM(Params);
				((SlyPlugin)modules[rootModulePath]).ActionManual(pm,WParam);
			}
			catch(Exception err)
			{
				MessageBox.Show("ActionManual error: "+err.Message,"dotnet Error");
			}
		}

		/// <summary>
		/// Инициализация плагина.
		/// Вызывается первым самой программой после загрузки. 
		/// Плагин не должен обращаться к Сатурну или выводить в этот момент какие-либо окна.
		/// </summary>
		/// <param name="EventType">Либо пустая строка, либо название плагина (тип события).</param>
		/// <param name="Handle">Указатель, необходимый для вызова части функций API.</param>
		/// <param name="WinMonInfo">Информация о мерном окне, с которым связан этот плагин.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		/// <param name="slyModule">Название модуля Сатурна</param>
		/// <returns>Информация о плагине</returns>
		public unsafe static char *Open(string EventType,uint Handle,uint WinMonInfo,string rootModulePath,char *slyModule)
		{
			IntPtr infoBuffer=IntPtr.Zero;

			string moduleName=Marshal.PtrToStringAnsi((IntPtr)slyModule);

			try
			{
				// With no event type, a name is built from rootModulePath by dropping ".dll" and
				// appending "L.dll", so a module Foo.dll yields a name ending in FooL.dll.
				if(EventType==null || EventType=="")
				{
					if(rootModulePath.EndsWith(".dll"))
					{
						int slash=rootModulePath.LastIndexOf("\\");
						EventType=rootModulePath.Substring(slash+1);
						EventType=EventType.Substring(0,EventType.Length-4);
						EventType+="L.dll";

						slash=EventType.IndexOf("\\");
						EventType=EventType.Substring(slash+1);
					}
				}
				// A name ending in .dll is loaded directly from the Plugins folder.
				asm=SlyPlugin.LoadAssembly(EventType);

				//Получем главный плагин из сборки.
				plug=SlyPlugin.GetMainClassFromAsm(asm,"Dotnet.PluginClass",@"Plugins\"+EventType);
				// Registered before plug.Open runs, so the entry exists even if Open throws.
				modules[rootModulePath]=plug;

				string info=plug.Open(EventType,Handle,WinMonInfo);
				// The info string is copied to unmanaged ANSI memory, and its address is returned
				// to the host.
				infoBuffer=Marshal.StringToHGlobalAnsi(info);


			}
			catch(Exception err)
			{
				// On any failure the host still receives a non-null info string.
				MessageBox.Show("Open error: "+err.Message,"dotnet Error");
				infoBuffer=Marshal.StringToHGlobalAnsi("dotnet plugin error");
				return (char*)infoBuffer;
			}

			return (char*)infoBuffer;
		}

		/// <summary>
		/// Корректировка настроек плагина в нажатию на кнопку 
		/// "Изменить текущие настройки" в панели Действий мерного окна.
		/// </summary>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public static void Setup(string rootModulePath)
		{
			// Errors are shown in a message box instead of reaching the host. Start, Stop and the
			// other unguarded calls let exceptions propagate.
			try
			{
				((SlyPlugin)modules[rootModulePath]).Setup();
			}
			catch(Exception err)
			{
				MessageBox.Show("Setup error: "+err.Message,"dotnet Error");
			}
		}

		/// <summary>
		/// Активация плагина.
		/// </summary>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public static void Start(string rootModulePath)
		{
			((SlyPlugin)modules[rootModulePath]).Start();
		}

		/// <summary>
		/// Остановка плагина.
		/// </summary>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public static void Stop(string rootModulePath)
		{
			((SlyPlugin)modules[rootModulePath]).Stop();
		}

		/// <summary>
		/// Закрытие плагина.
		/// </summary>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public static void Close(string rootModulePath)
		{
			((SlyPlugin)modules[rootModulePath]).Close();
			// After this, calls for this path find null. asm is shared, so it is dropped for every
			// plugin.
			modules[rootModulePath]=null;
			asm=null;

			// Only managed objects are collected. An assembly loaded with LoadFrom stays loaded in
			// the application domain.
			System.GC.Collect();
		}

		/// <summary>
		/// Выполнить срочное действие.
		/// </summary>
		/// <param name="WParam">Тип действия (Сатурн.h):
		/// wActionDefault=0 действия по умолчанию,
		/// wActionResetPrepare=1 действия по прерыванию основной команды,
		/// wActionReset=2 действия по сбросу ТС,
		/// wActionCrash=3 действия для записи сбоя.
		/// </param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public static void ActionBreak(uint WParam,string rootModulePath)
		{
			((SlyPlugin)modules[rootModulePath]).ActionBreak(WParam);
		}

		/// <summary>
		/// Выполнить действие, вызываемое по кнопке в панели Действия мерного окна 
		/// (кроме срочных и внешних действий, которые вызываются ActionBreak и ActionPreset соответственно).
		/// </summary>
		/// <param name="FileName">Имя файла заготовки без расширения для текущего типа действия.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public unsafe static void ActionSetup(char *FileName,string rootModulePath)
		{
			try
			{
				// Inside the try block, so a bad pointer is reported in the message box.
				string fileName=Marshal.PtrToStringAnsi((IntPtr)FileName);

				((SlyPlugin)modules[rootModulePath]).ActionSetup(fileName);
			}
			catch(Exception err)
			{
				MessageBox.Show("ActionSetup error: "+err.Message,"dotnet Error");
			}
		}

		/// <summary>
		/// Создать заготовку для действия.
		/// </summary>
		/// <param name="FileName">Имя файла заготовки без пути и расширения.</param>
		/// <param name="WParam">Тип действия (Сатурн.h):
		/// wActionDefault=0 действия по умолчанию,
		/// wActionResetPrepare=1 действия по прерыванию основной команды,
		/// wActionReset=2 действия по сбросу ТС,
		/// wActionCrash=3 действия для записи сбоя.
		/// </param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public unsafe static void ActionPreset(char *FileName,uint WParam,string rootModulePath)
		{
			string fileName=Marshal.PtrToStringAnsi((IntPtr)FileName);
			((SlyPlugin)modules[rootModulePath]).ActionPreset(fileName,WParam);
		}

		/// <summary>
		/// Создать заготовку для события.
		/// </summary>
		/// <param name="FileName">Имя файла заготовки без пути и расширения.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public unsafe static void StartPreset(char *FileName,string rootModulePath)
		{
			string fileName=Marshal.PtrToStringAnsi((IntPtr)FileName);
			((SlyPlugin)modules[rootModulePath]).StartPreset(fileName);
		}

		/// <summary>
		/// Создать заготовку для события.
		/// </summary>
		/// <param name="FileName">Имя файла заготовки без пути и расширения.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public unsafe static void StopPreset(char *FileName,string rootModulePath)
		{
			string fileName=Marshal.PtrToStringAnsi((IntPtr)FileName);
			((SlyPlugin)modules[rootModulePath]).StopPreset(fileName);
		}

		/// <summary>
		/// Корректировка настроек события. 
		/// </summary>
		/// <param name="FileName">Название заготовки без пути и расширения.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public unsafe static void EventSetup(char *FileName,string rootModulePath)
		{
			string fileName=Marshal.PtrToStringAnsi((IntPtr)FileName);
			((SlyPlugin)modules[rootModulePath]).EventSetup(fileName);
		}

		/// <summary>
		/// Актревация плагина для события.
		/// </summary>
		/// <param name="Params">Параметры вызова.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public static void StartManual(PluginManualU Params,string rootModulePath)
		{
			PluginManual pm=ToPM(Params);
			((SlyPlugin)modules[rootModulePath]).StartManual(pm);
		}

		/// <summary>
		/// Остановка плагина для события.
		/// </summary>
		/// <param name="Params">Параметры вызова.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public static void StopManual(PluginManualU Params,string rootModulePath)
		{
			PluginManual pm=ToPM(Params);
			((SlyPlugin)modules[rootModulePath]).StopManual(pm);
		}

		/// <summary>
		/// Перечисление действий. 
		/// </summary>
		/// <param name="Index">Текущий номер заготовки.</param>
		/// <param name="FileName">Буфер для полного имени файла заготовки (file name with extension).</param>
		/// <param name="MaxLen">Максимальная длина строки в буфере с учетом завершающего символа.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		/// <returns>Найден или нет файл заготовки события</returns>
		public unsafe static bool EnumActionPreset(int Index,char *FileName,int MaxLen,string rootModulePath)
		{
			// The plugin receives the buffer text, and the name it finds goes back into FileName.
			string fileName=Marshal.PtrToStringAnsi((IntPtr)FileName);
			bool found=((SlyPlugin)modules[rootModulePath]).EnumActionPreset(Index,ref fileName,MaxLen);
			if(found)ToBuffer(fileName,FileName,MaxLen);
			return found;
		}

		/// <summary>
		/// Перечисление событий. 
		/// Вызывается самой программой перед/после загрузкой файла Настройки.ini. 
		/// Обычно плагин перечисляет файлы в указанной директории по заранее разработанному алгоритму.
		/// </summary>
		/// <param name="Index">Текущий номер заготовки.</param>
		/// <param name="FileName">Буфер для полного имени файла заготовки (file name with extension).</param>
		/// <param name="MaxLen">Максимальная длина строки в буфере с учетом завершающего символа.</param>
		/// <param name="rootModulePath">Полный путь к основному модулю плагина</param>
		public unsafe static bool EnumEventPreset(int Index,char *FileName,int MaxLen,string rootModulePath)
		{
			string fileName=Marshal.PtrToStringAnsi((IntPtr)FileName);
			bool found=((SlyPlugin)modules[rootModulePath]).EnumEventPreset(Index,ref fileName,MaxLen);
			if(found)ToBuffer(fileName,FileName,MaxLen);
			return found;
		}

		/// <summary>
		/// Writes text into the host's ANSI buffer, cut to MaxLen-1 bytes and a terminating zero.
		/// </summary>
		private unsafe static void ToBuffer(string text,char *buffer,int MaxLen)
		{
			byte[] bytes=System.Text.Encoding.Default.GetBytes(text);
			int len=Math.Min(bytes.Length,MaxLen-1);
			Marshal.Copy(bytes,0,(IntPtr)buffer,len);
			((byte*)buffer)[len]=0;
		}

		#endregion //dll functions
	}
}
