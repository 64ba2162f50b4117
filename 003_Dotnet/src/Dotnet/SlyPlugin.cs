using System;
using System.Reflection;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dotnet
{
	/// <summary>
	/// Плагин для Сатурна должен иметь этот атрибут.
	/// Экземпляр класса с этим атрибутом будет загружен как плагин.
	/// </summary>
	public class PluginClass : Attribute
	{
	}
	/// <summary>
	/// Унифицированные входные параметры.
	/// </summary>
	public struct PluginManual
	{
		public int Count;
		public bool[] IsData;
		public String[] Str;
		public int[] Data;

		/// <summary>
		/// Converts to the fixed four-slot layout the host reads. Count is copied unchanged and
		/// does not limit the loop, which always covers all four slots.
		/// </summary>
		public PluginManualU ToPU()
		{
			PluginManualU r=new PluginManualU();
			r.Count=Count;
			r.Data=new IntPtr[4];
			r.IsData=new int[4];

			for(int i=0;i<4;i++)
				if(IsData[i])
				{
					// A numeric slot carries the integer itself in the pointer-sized field. IsData
					// is set to 1 so the host reads the field as a value, not as an address.
					r.Data[i]=new IntPtr(Data[i]);
					r.IsData[i]=1;
				}
				else
					r.Data[i]=Marshal.StringToHGlobalAnsi(Str[i]);

			return r;
		}
		/// <summary>
		/// Makes four numeric slots with empty text, so ToPU never meets null arrays after this
		/// call.
		/// </summary>
		public void Init()
		{
			IsData=new bool[4];
			Str=new string[4];
			Data=new int[4];
			for(int i=0;i<4;i++)
			{
				IsData[i]=true;
				Str[i]=""
					;
			}
		}
	}

	public struct PluginEvent
	{
		public String Type;
		public String ID;
		public String IsExt;
		public PluginManual ExtData;

		public PluginEventU ToPU()
		{
			PluginEventU r=new PluginEventU();
			// The widths 64, 124 and 4 must match the SizeConst values in PluginEventU, or
			// StructureToPtr rejects the arrays.
			r.Type=GetBytes(Type,64);
			r.ID=GetBytes(ID,124);
			r.IsExt=GetBytes(IsExt,4);

			try
			{
				// ExtData is marshalled into its own unmanaged block, and only that block's
				// address goes into the event.
				PluginManualU p=ExtData.ToPU();

				r.ExtData=Marshal.AllocHGlobal(Marshal.SizeOf(p));
				Marshal.StructureToPtr(p,r.ExtData,true);
			}
			catch(Exception e)
			{
				// On failure the event is still returned, with ExtData left as IntPtr.Zero and no
				// EXT mark, so the host does not read the missing block.
				MessageBox.Show(e.Message);
				r.IsExt=null;
			}

			return r;
		}

		/// <summary>
		/// Pads with '\0' to exactly len characters and encodes in Windows-1251, one byte per
		/// character, so the array length equals len. For example, "AB" with len 4 gives four
		/// bytes, the last two zero. A null string gives null.
		/// </summary>
		private byte[] GetBytes(String str,int len)
		{
			byte[] r=null;
			if(str!=null)
			{
				// Text of len characters or more is cut to len-1 characters, so after padding it
				// always ends in at least one zero byte.
				if(str.Length>=len)
					str=str.Substring(0,len-1);
				while(str.Length<len)
					str+='\0';

				r=Encoding.GetEncoding("Windows-1251").GetBytes(str);
			}
			return r;
		}
	}

	/// <summary>
	/// Базовый класс для написания плагина Сатурна.
	/// </summary>
	public class SlyPlugin
	{
		/// <summary>
		/// Плагин может отправить событие в Сатурн, используя сообщение WM_SLY_EVENT.
		/// Основные события:
		/// __Slf_Broken - произошел сбой.
		/// __Slf_Selected - выбрана тест-программа.
		/// __Slf_TstPassed - тестирование успешно пройдено.
		/// Полный список событий можно посмотреть в Sly.h в папке Kit.
		/// </summary>
		public const int WM_SLY_EVENT=0x401;
		/// <summary>
		/// Сообщение для выполения действия.
		/// </summary>
		public const int WM_SLY_ACTION =0x402;
		/// <summary>
		/// Сообщение для изменения иконки в Сатурне.
		/// </summary>
		public const int WM_SLY_ICON =0x403;
		/// <summary>
		/// Сообщение для изменения подсказки в Сатурне.
		/// </summary>
		public const int WM_SLY_HINT =0x404;
		/// <summary>
		/// Сообщение для вывода текста в окно лога.
		/// </summary>
		public const int WM_SLY_LOG = 0x405;
		/// <summary>
		/// Сообщение для завершения действия с параметрами.
		/// </summary>
		public const int WM_SLY_ACTION_EX=0x406;
		/// <summary>
		/// Указатель на плагин.
		/// </summary>
		protected uint SlyHandle=0;
		/// <summary>
		/// Плагин может, в первом слоте, указать имя, уменьшенное до восьми символов и отправить имя в Сатурн.
		/// Сатурн в таком случае перезаписывает всю информацию для модуля в ini-файле.
		/// Это позволяет обобщить код, используя при этом разные данные.
		/// </summary>
		public string moduleName="";

		/// <summary>
		/// Инициализация плагина.
		/// Вызывается первым самой программой после загрузки. 
		/// Плагин не должен обращаться к Сатурну или выводить в этот момент какие-либо окна.
		/// </summary>
		/// <param name="EventType">Тип события для этого экземпляра плагина.</param>
		/// <param name="Handle">Указатель, необходимый для вызова части функций API.</param>
		/// <param name="WinMonInfo">Информация о мерном окне, с которым связан этот плагин.</param>
		public virtual string Open(string EventType,uint Handle,uint WinMonInfo)
		{
			// Kept so that later log, event and action messages go to the host window given here.
			SlyHandle=Handle;
			return ".NET for sly 1.1 beta (.net)";
		}
		/// <summary>
		/// Корректировка настроек плагина. 
		/// Вызывается по нажатию на кнопку "Изменить текущие настройки" в панели Действий мерного окна.
		/// </summary>
		public virtual void Setup()
		{
		}
		/// <summary>
		/// Активация плагина.
		/// Вызывается самой программой.
		/// </summary>
		public virtual void Start()
		{
		}
		/// <summary>
		/// Остановка плагина.
		/// Вызывается самой программой.
		/// </summary>
		public virtual void Stop()
		{
		}
		/// <summary>
		/// Закрытие плагина.
		/// Вызывается самой программой.
		/// </summary>
		public virtual void Close()
		{
		}
		/// <summary>
		/// Выполнить срочное действие.
		/// Вызывается самой программой.
		/// Сообщение об успешном срочном действии ("Заверщибть") необходимо отправить с WParam=wActionBreak.
		/// </summary>
		/// <param name="WParam">Тип срочного действия (Сатурн.h):
		/// wActionDefault=0 действия по умолчанию,
		/// wActionResetPrepare=1 действия по прерыванию основной команды,
		/// wActionReset=2 действия по сбросу ТС,
		/// wActionCrash=3 действия для записи сбоя.
		/// </param>
		public virtual void ActionBreak(uint WParam)
		{
		}
		/// <summary>
		/// Выполнить действие, вызываемое по кнопке в панели Действия мерного окна 
		/// (кроме срочных и внешних действий, которые вызываются ActionBreak и ActionPreset соответственно).
		/// Вызывается самой программой.
		/// </summary>
		/// <param name="FileName">Имя файла заготовки без расширения для текущего типа действия.</param>
		public virtual void ActionSetup(string FileName)
		{
		}
		/// <summary>
		/// Создать заготовку для действия.
		/// Вызывается самой программой.
		/// </summary>
		/// <param name="FileName">Имя файла заготовки без пути и расширения.</param>
		/// <param name="WParam">Тип действия (Сатурн.h):
		/// wActionDefault=0 действия по умолчанию,
		/// wActionResetPrepare=1 действия по прерыванию основной команды,
		/// wActionReset=2 действия по сбросу ТС,
		/// wActionCrash=3 действия для записи сбоя.
		/// wActionServiceCount - количество действий.
		/// </param>
		public virtual void ActionPreset(string FileName, uint WParam)
		{
		}
		/// <summary>
		/// Создать заготовку для события.
		/// </summary>
		/// <param name="FileName">Имя файла заготовки без пути и расширения.</param>
		public virtual void StartPreset(string FileName)
		{
		}
		/// <summary>
		/// Создать заготовку для события.
		/// </summary>
		/// <param name="FileName">Имя файла заготовки без пути и расширения.</param>
		public virtual void StopPreset(string FileName)
		{
		}
		/// <summary>
		/// Корректировка настроек события. 
		/// Вызывается по нажатию на кнопку "Изменить" (редактор событий).
		/// </summary>
		/// <param name="FileName">Название заготовки без пути и расширения.</param>
		public virtual void EventSetup(string FileName)
		{
		}
		/// <summary>
		/// Активация плагина для события.
		/// Вызывается при активации события программными средствами и автоматически при запуске программы 
		/// (если STATE=1 в файле Настройки.ini).
		/// Не вызывается при активации на кнопке.
		/// </summary>
		/// <param name="Params">Параметры вызова.</param>
		public virtual void StartManual(PluginManual Params)
		{
		}
		/// <summary>
		/// Остановка плагина для события.
		/// Вызыватеся при деактивации события программными средствами и автоматически при закрытии программы 
		/// (если STATE=1 в файле Настройки.ini). 
		/// Не вызывается при деактивации на кнопке.
		/// </summary>
		/// <param name="Params">Параметры вызова.</param>
		public virtual void StopManual(PluginManual Params)
		{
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
		public virtual void ActionManual(PluginManual Params,uint WParam)
		{
			// Posts the message and does not wait for the host, unlike the SendMessage calls
			// below.
			Native.PostMessage((IntPtr)SlyHandle,WM_SLY_ACTION,(IntPtr)WParam,IntPtr.Zero);
		}
		/// <summary>
		/// Перечисление действий. 
		/// Вызывается самой программой перед заполнением списка действий при открытии мерного окна.
		/// Обычно плагин перечисляет файлы в указанной директории по заранее разработанному алгоритму.
		/// </summary>
		/// <param name="Index">Текущий номер заготовки.</param>
		/// <param name="FileName">Буфер для полного имени файла заготовки (file name with extension).</param>
		/// <param name="MaxLen">Максимальная длина строки в буфере с учетом завершающего символа.</param>
		public virtual bool EnumActionPreset(int Index,ref string FileName,int MaxLen)
		{
			return false;
		}
		/// <summary>
		/// Перечисление событий. 
		/// Вызывается самой программой перед/после загрузкой файла Настройки.ini. 
		/// Обычно плагин перечисляет файлы в указанной директории по заранее разработанному алгоритму.
		/// </summary>
		/// <param name="Index">Текущий номер заготовки.</param>
		/// <param name="FileName">Буфер для полного имени файла заготовки (file name with extension).</param>
		/// <param name="MaxLen">Максимальная длина строки в буфере с учетом завершающего символа.</param>
		public virtual bool EnumEventPreset(int Index,ref string FileName,int MaxLen)
		{
			return false;
		}
		/// <summary>
		/// Вывод сообщения в лог-файл мерного окна.
		/// </summary>
		/// <param name="message">Текст сообщения.</param>
		public void WriteLogMsg(string message)
		{
			// Blocks until the host window handles the message. The text is passed as the address
			// of an unmanaged ANSI copy, freed once the host has handled it.
			IntPtr text=Marshal.StringToHGlobalAnsi(message);
			Native.SendMessage((IntPtr)SlyHandle,WM_SLY_LOG,text,IntPtr.Zero);
			Marshal.FreeHGlobal(text);
		}
		/// <summary>
		/// Отправить в Сатурн событие.
		/// </summary>
		/// <param name="eventType">Название плагина (тип события).</param>
		/// <param name="eventId">Идентификатор события из словаря, максимум 7 символов.</param>
		/// <param name="cnt">Очередность события (0,1,2,...)</param>
		public void SendEvent(string eventType,string eventId,int cnt)
		{
			// wParam carries the address of the marshalled PluginEventU, and lParam carries the
			// order number cnt. The extension slots are the four numeric zeros from Init.
			IntPtr buff=IntPtr.Zero;

			PluginEvent pe=new PluginEvent();
			pe.Type=eventType;
			pe.ID=eventId;
			pe.ExtData=new PluginManual();
			pe.ExtData.Init();

			PluginEventU peu=pe.ToPU();
			buff=Marshal.AllocHGlobal(Marshal.SizeOf(peu));

			Marshal.StructureToPtr(peu,buff,true);

			Native.SendMessage((IntPtr)SlyHandle,WM_SLY_EVENT,buff,(IntPtr)cnt);
			FreeEvent(buff,peu);
		}

		/// <summary>
		/// Отправить в Сатурн событие с дополнительными параметрами.
		/// </summary>
		public void SendEvent(string eventType,string eventId,int cnt ,PluginManual manual)
		{
			IntPtr buff=IntPtr.Zero;

			PluginEvent pe=new PluginEvent();
			pe.Type=eventType;
			pe.ID=eventId;
			pe.ExtData.Init();

			pe.ExtData=manual;
			// "EXT" tells the host that ExtData holds the caller's parameters.
			pe.IsExt="EXT";
			PluginEventU peu=pe.ToPU();
			buff=Marshal.AllocHGlobal(Marshal.SizeOf(peu));

			Marshal.StructureToPtr(peu,buff,true);

			Native.SendMessage((IntPtr)SlyHandle,WM_SLY_EVENT,buff,(IntPtr)cnt);
			FreeEvent(buff,peu);
		}

		/// <summary>
		/// Frees the text slots that PluginManual.ToPU copied to unmanaged memory.
		/// </summary>
		private static void FreeSlots(PluginManualU pu)
		{
			for(int i=0;i<4;i++)
				if(pu.IsData[i]==0)
					Marshal.FreeHGlobal(pu.Data[i]);
		}

		/// <summary>
		/// Frees an event block once the host has handled it, with its ExtData block and text.
		/// </summary>
		private static void FreeEvent(IntPtr buff,PluginEventU peu)
		{
			if(peu.ExtData!=IntPtr.Zero)
			{
				FreeSlots((PluginManualU)Marshal.PtrToStructure(peu.ExtData,typeof(PluginManualU)));
				Marshal.FreeHGlobal(peu.ExtData);
			}
			Marshal.FreeHGlobal(buff);
		}

		/// <summary>
		/// Возвращает класс-плагин из сборки, если таковой существует.
		/// </summary>
		/// <param name="asm">Сборка</param>
		/// <param name="attrName">Имя атрибута класса-плагина</param>
		/// <param name="modulePath">Путь к текущему модулю</param>
		/// <returns>Экземпляр класса-плагина</returns>
		public static SlyPlugin GetMainClassFromAsm(Assembly asm,string attrName,string modulePath)
		{
			// Returns an instance of the first type whose attribute has the given full name, or
			// null if there is none. The type needs a public parameterless constructor, and the
			// cast throws if the type does not derive from SlyPlugin.
			SlyPlugin r=null;
			//Находим все типы в сборке.
			Type[] types=asm.GetTypes();		

			int lastSlash;
			string pluginFolder=Path.GetFullPath(modulePath);

			//Получаем полный путь к текущей папке плагина.
			lastSlash=pluginFolder.LastIndexOf("\\");
			if(lastSlash>0)
			{
				pluginFolder=pluginFolder.Substring(0,lastSlash);
			}

			//Проходим по всем типам.
			for(int i=0;i<types.Length;i++)
			{
				//Просмотр всех атрибутов типа.
				foreach(Object attr in types[i].GetCustomAttributes(false))
				{
					//Если найден класс-плагин
					if(attr.GetType().FullName == attrName)
					{
						//Создаем экземпляр байэтого класса.
						r=(SlyPlugin)asm.CreateInstance(types[i].FullName);
						return r;
					}
				}
			}
			return r;
		}

		/// <summary>
		/// A result with parameters goes out as WM_SLY_ACTION_EX. wParam is the action type and
		/// lParam is the address of the marshalled PluginManualU, freed with its text once
		/// SendMessage returns.
		/// </summary>
		public void ReturnAction(PluginManual man,uint WParam)
		{
			PluginManualU pu=man.ToPU();

			IntPtr buff=Marshal.AllocHGlobal(Marshal.SizeOf(pu));
			Marshal.StructureToPtr(pu,buff,true);
			Native.SendMessage((IntPtr)SlyHandle,WM_SLY_ACTION_EX,(IntPtr)WParam,buff);
			FreeSlots(pu);
			Marshal.FreeHGlobal(buff);
		}

		public void ReturnAction(int cnt,uint WParam)
		{
			// A plain result uses WM_SLY_ACTION with cnt in lParam.
			Native.SendMessage((IntPtr)SlyHandle,WM_SLY_ACTION,(IntPtr)WParam,(IntPtr)cnt);
		}

		/// <summary>
		/// The path is relative to the application base directory under Plugins. A name that does
		/// not end in .dll (compared case-insensitively) is treated as a folder holding plug.dll;
		/// for example, "Foo" becomes Plugins\Foo\plug.dll.
		/// </summary>
		public static System.Reflection.Assembly LoadAssembly(string fileName)
		{
			//Загружаем сборку. 
			fileName=AppDomain.CurrentDomain.BaseDirectory+"\\Plugins\\"+fileName;

			if(!fileName.ToLower().EndsWith(".dll"))
				fileName+="\\plug.dll";

			return System.Reflection.Assembly.LoadFrom(fileName);
		}
	}
}
