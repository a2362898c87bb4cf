using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;

namespace Telvovik {
	/// <summary>
	/// Summary description for FtpUploadConnection
	/// </summary>
	///
	internal class FtpUploadConnection : IDisposable {
		#region Private Variables

		/// <summary>
		/// One control socket carries every command and reply. Each upload opens its own passive
		/// data connection. Calls block until the server replies.
		/// </summary>
		Socket clientSocket;
		bool loggedIn;
		string remoteHost;
		string remoteUser;
		string remotePass;
		int remotePort;
		string remotePath;
		string hostResponse;
		string msg;
		/// <summary>
		/// bytes and buffer are shared between reading control replies and reading the file being
		/// uploaded.
		/// </summary>
		int bytes;
		byte[] buffer;
		Encoding ASCII = System.Text.Encoding.ASCII;
		UriBuilder remoteURI;
		string lastFileType;

		#endregion

		#region Object properties

		/// <summary>
		/// Sets the remote host name or IP address
		/// </summary>
		public string RemoteHost {
			get {
				return remoteHost;
			}
			set {
				remoteHost = value;
			}
		}

		/// <summary>
		/// Gets or sets the remote port to connect to (defaults to 21)
		/// </summary>
		public int Port {
			get {
				return remotePort;
			}
			set {
				remotePort = value;
			}
		}

		/// <summary>
		/// Gets or sets the starting path on the remote host
		/// </summary>
		public string RemotePath {
			get {
				return remotePath;
			}
			set {
				remotePath = value;
			}
		}

		/// <summary>
		/// Sets password for loggin into remote host
		/// </summary>
		public string Password {
			set {
				remotePass = value;
			}
		}

		/// <summary>
		/// Sets username for logging into remote host
		/// </summary>
		public string UserID {
			set {
				remoteUser = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public FtpUploadConnection() {
			Initialize();
		}

		/// <summary>
		/// Constructor that take hostname, username, and password
		/// </summary>
		public FtpUploadConnection(String Host, String Username, String Password) {
			remoteHost = Host;
			remoteUser = Username;
			remotePass = Password;
			remotePath = ".";
			msg = "";
			Initialize();
		}

		/// <summary>
		/// Initialize the object variables
		/// </summary>
		private void Initialize() {
			remotePort = 21;
			// The control socket is created unconnected here, and Login connects it.
			clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			buffer = new byte[512];
			loggedIn = false;
			lastFileType = "";
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Logs into the remote host and gets the current working directory
		/// </summary>
		public void Login() {
			bool loginSuccessful = false;
			int FtpReplyCode = 0;

			try {
				// A failed login closed the connection, so a later login needs a new socket.
				if(clientSocket == null) clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				// Connect primary socket to login port
				IPEndPoint serverAddress = new IPEndPoint(Dns.Resolve(remoteHost).AddressList[0], remotePort);
				// Only the first resolved address is tried.
				clientSocket.Connect(serverAddress);

				// Get login prompt
				FtpReplyCode = GetFtpCode();
				// Drives the login exchange: 220 sends USER, 331 sends PASS, 230 ends the loop.
				// 530 throws with the server's text, and any other code throws.
				while(!loginSuccessful) {

					// Send user ID
					switch(FtpReplyCode) {
						case 220 : // connected
							FtpReplyCode = SendCommand("USER " + remoteUser);
							break;

						case 230 : // successfull login
							loginSuccessful = true;
							break;

						case 331 : // password
							FtpReplyCode = SendCommand("PASS " + remotePass);
							break;

						case 530 : // not logged on
							Close();
							throw new ArgumentException(hostResponse);

						default :
							Close();
							throw new Exception("Unexpected host response");
					}
				}

				loggedIn = true;
			}
			catch(SocketException socketException) {
				// This is caught before the general handler, so socket failures keep their own
				// message.
				throw new Exception("SocketException: Login to " + remoteHost + " failed\n" + socketException.Message);
			}
			catch(Exception ex) {
				// Keeps only the short type name, so "System.ArgumentException" gives
				// "ArgumentException: Login to ... failed".
				String exType = ex.GetType().ToString();
				throw new ArgumentException(exType.Substring(exType.LastIndexOf('.') + 1) + ": Login to " + remoteHost + " failed\n" + ex.Message);
			}

			// Get remote path
			FtpReplyCode = SendCommand("PWD");
			// This runs outside the try, so PWD failures are not wrapped in the login message.
			if(FtpReplyCode == 257) {
				int firstQuote = hostResponse.IndexOf("\"");
				int lastQuote = hostResponse.LastIndexOf("\"");
				if(firstQuote > -1 && lastQuote > firstQuote) {
					// From 257 "/pub" is current directory, this takes /pub, the text between the
					// first and last quote.
					remotePath = hostResponse.Substring(firstQuote + 1, lastQuote - firstQuote - 1);
					// Every path argument in the methods below is resolved against this URI. It ends in
					// "/", so that a relative path goes inside the login folder, not beside it.
					remoteURI = new UriBuilder(Uri.UriSchemeFtp, remoteHost, remotePort, remotePath.TrimEnd('/') + "/");
				}
				else throw new Exception("Unable to determine remote path");
			}
			else throw new Exception("Unable to determine remote path");
		}

		/// <summary>
		/// Gets size of remote file
		/// </summary>
		public int GetFileSize(string RemotePath) {
			// The login sets the folder every path is resolved against.
			if(!loggedIn) Login();
			Uri ftpURI;
			try {
				ftpURI = new Uri(remoteURI.Uri, RemotePath, true);
			}
			catch {
				throw new ArgumentException("Invalid path: " + RemotePath);
			}
			int FtpReplyCode = 0;

			// Get the size of the file
			FtpReplyCode = SendCommand("SIZE " + ftpURI.AbsolutePath);
			if(FtpReplyCode != 213) {
				throw new IOException(hostResponse);
			}
			else {
				try {
					// From "213 1536" this yields 1536: the code and space take the first four
					// characters.
					return Int32.Parse(hostResponse.Substring(4));
				}
				catch {
					throw new IOException(hostResponse);
				}
			}
		}

		/// <summary>
		/// Gets timestamp of remote file
		/// </summary>
		public DateTime GetFileTime(string RemotePath) {
			if(!loggedIn) Login();
			Uri ftpURI;
			try {
				ftpURI = new Uri(remoteURI.Uri, RemotePath, true);
			}
			catch {
				throw new ArgumentException("Invalid path: " + RemotePath);
			}
			int FtpReplyCode = 0;

			// Get the timestamp of the file
			FtpReplyCode = SendCommand("MDTM " + ftpURI.AbsolutePath);
			if(FtpReplyCode != 213) {
				throw new IOException(hostResponse);
			}
			else {
				DateTime fileTime;
				try {
					// The reply is expected as "213 YYYYMMDDhhmmss". It is rebuilt as "YYYY/MM/DD
					// hh:mm:ss" before parsing.
					fileTime = DateTime.Parse
						( hostResponse.Substring(4, 4) + "/" + hostResponse.Substring(8, 2) + "/" + hostResponse.Substring(10, 2) + " " +
						hostResponse.Substring(12, 2) + ":" + hostResponse.Substring(14, 2) + ":" + hostResponse.Substring(16, 2) );
				}
				catch {
					throw new IOException(hostResponse);
				}
				return fileTime;
			}

		}

		/// <summary>
		/// Uploads local file to remote server
		/// </summary>
		public void Upload(String SourcePath, String OutputPath, String FileType, frmProgressDual ProgressDialog) {
			if(!loggedIn) Login();
			Uri ftpURI;
			try {
				ftpURI = new Uri(remoteURI.Uri, OutputPath, true);
			}
			catch {
				throw new ArgumentException("Invalid path: " + OutputPath);
			}
			int FtpReplyCode = 0;

			// PASV and the data connection come before STOR, so the server has a connection to
			// receive the file on.
			Socket cSocket = GetSocket();

			FileType = FileType.ToUpper();
			// For any type other than A or I, no TYPE is sent and the previous mode stays in
			// effect.
			if(FileType == "A" || FileType == "I") {
				// TYPE is sent only when the mode changes from the last upload on this connection.
				if(FileType != lastFileType) {
					FtpReplyCode = SendCommand("TYPE " + FileType);
					if(FtpReplyCode != 200) {
						cSocket.Close();
						throw new IOException(hostResponse);
					}
					lastFileType = FileType;
				}
			}

			FtpReplyCode = SendCommand("STOR " + ftpURI.AbsolutePath);

			if(FtpReplyCode != 125 && FtpReplyCode != 150) {
				cSocket.Close();
				throw new IOException(hostResponse);
			}

			// open input stream to read source file
			FileStream input = new FileStream(SourcePath, FileMode.Open);
			// ValueSub tracks this file. ValueMain accumulates across files and is never reset
			// here.
			ProgressDialog.ValueSub = 0;
			ProgressDialog.MaximumSub = (int)input.Length;

			try {
				while((bytes = input.Read(buffer, 0, buffer.Length)) > 0) {
					// SND file to host
					cSocket.Send(buffer, bytes, 0);
					ProgressDialog.ValueSub += bytes;
					ProgressDialog.ValueMain += bytes;
					// Shown in KB: 2,560,000 bytes sent prints "2,500 / ..." KB.
					ProgressDialog.MessageMain = (ProgressDialog.ValueMain / 1024).ToString("#,##0") + " / " + (ProgressDialog.MaximumMain / 1024).ToString("#,##0") + " KB";
					// Cancellation is checked after every chunk of up to 512 bytes.
					if(ProgressDialog.Stop) {
						throw new InterruptedByUserException();
					}
				}
			}
			finally {
				// A cancel or a failed send closes the file and the data connection too.
				input.Close();

				// Closing the data connection marks the end of the file. The 226/250 reply is read
				// only afterwards.
				cSocket.Close();
			}

			FtpReplyCode = GetFtpCode();
			if(FtpReplyCode != 226 && FtpReplyCode != 250) {
				throw new IOException(hostResponse);
			}
		}

		/// <summary>
		/// Deletes file on remote host
		/// </summary>
		public void DeleteFile(String RemotePath) {
			if(!loggedIn) Login();
			Uri ftpURI;
			try {
				ftpURI = new Uri(remoteURI.Uri, RemotePath, true);
			}
			catch {
				throw new ArgumentException("Invalid path: " + RemotePath);
			}
			int FtpReplyCode = 0;

			FtpReplyCode = SendCommand("DELE " + ftpURI.AbsolutePath);
			if(FtpReplyCode != 250) {
				throw new IOException(hostResponse);
			}
		}

		/// <summary>
		/// Creates a directory on the server
		/// </summary>
		public void CreateDirectory(string Path) {
			if(!loggedIn) Login();
			Uri ftpURI;
			try {
				ftpURI = new Uri(remoteURI.Uri, Path, true);
			}
			catch(Exception exc){
				throw new ArgumentException("Invalid path: " + Path + "\n\n" + exc.Message);
			}
			int FtpReplyCode = 0;
			
			FtpReplyCode = SendCommand("MKD " + ftpURI.AbsolutePath);
			// 250 and 257 both mean the directory was created.
			if(FtpReplyCode != 250) {
				if(FtpReplyCode == 257) {
					return;
				}
				else if(FtpReplyCode == 550 && hostResponse.Trim().ToLower().EndsWith("exists")) {
					return;
				}
				else if(FtpReplyCode == 550) {
					char[] delims = {'\\', '/'};
					string[] pathParts = Path.Split(delims);
					// An absolute path keeps its leading separator, so its levels are made from the root.
					string currentPath = Path.StartsWith("/") || Path.StartsWith("\\") ? "/" : "";
					for(int i = 0; i < pathParts.Length; i++) {
						// Empty segments from leading or doubled separators are skipped.
						if(pathParts[i].Length > 0) {
							currentPath = System.IO.Path.Combine(currentPath, pathParts[i]);
							ftpURI = new Uri(remoteURI.Uri, currentPath, true);
							FtpReplyCode = SendCommand("MKD " + ftpURI.AbsolutePath);
							if(FtpReplyCode != 250 && FtpReplyCode != 257) {
								// A level that already exists is passed over. Any other refusal
								// stops the walk.
								if(FtpReplyCode != 550 || !hostResponse.Trim().ToLower().EndsWith("exists")) {
									throw new IOException(hostResponse);
								}
							}
						}
					}
				}
				else {
					throw new IOException(hostResponse);
				}
			}
		}

		/// <summary>
		/// Deletes a directory on the server
		/// </summary>
		public void DeleteDirectory(string Path) {
			if(!loggedIn) Login();
			Uri ftpURI;
			try {
				ftpURI = new Uri(remoteURI.Uri, Path, true);
			}
			catch(Exception exc){
				throw new ArgumentException("Invalid path: " + Path + "\n\n" + exc.Message);
			}
			int FtpReplyCode = 0;
			
			FtpReplyCode = SendCommand("RMD " + ftpURI.AbsolutePath);
			// A 550 ending in "no such file or directory" counts as already removed.
			if(FtpReplyCode == 250) {
				return;
			}
			else if(FtpReplyCode == 550 && hostResponse.Trim().ToLower().EndsWith("no such file or directory")) {
				return;
			}
			else {
				throw new IOException(hostResponse);
			}
		}

		/// <summary>
		/// Closes Socket that is connected to host
		/// </summary>
		public void Close() {
			// A null socket marks the connection as closed, so a second call sends nothing.
			if(clientSocket != null) {
				// QUIT goes only to a connected server, and the socket is closed even if QUIT fails.
				try {
					if(clientSocket.Connected) SendCommand("QUIT");
				}
				finally {
					clientSocket.Close();
					clientSocket = null;
				}
			}
		}
#endregion

#region Private Methods
		// Implements IDisposable
		public void Dispose() {
			Dispose(true);
		}

		// Dispose(bool disposing) executes in two distinct scenarios.
		// If disposing equals true, the method has been called directly
		// or indirectly by a user's code. Managed and unmanaged resources
		// can be disposed.
		// If disposing equals false, the method has been called by the 
		// runtime from inside the finalizer and you should not reference 
		// other objects. Only unmanaged resources can be disposed.
		private void Dispose(bool isDisposing) {
			// Only an explicit Dispose closes the connection. The finalizer path does nothing.
			if(isDisposing) {
				// Use SupressFinalize in case a subclass 
				// of this type implements a finalizer.
				GC.SuppressFinalize(this);

				// If disposing is true, dispose all managed 
				// and unmanaged resources.
				// Release managed resources.
				if(clientSocket != null) {
					Close();
				}
			}
		}

		/// <summary>
		/// Finalizer
		/// </summary>
		~FtpUploadConnection() {
			// Do not re-create Dispose clean-up code here.
			// Calling Dispose(false) is optimal in terms of
			// readability and maintainability.
			Dispose(false);
		}

		/// <summary>
		/// Gets response code from socket
		/// </summary>
		/// <returns>Response code as int</returns>
		private int GetFtpCode() {
			string[] allData;
			string lastPart = "";
			allData = GetHostReply(clientSocket);
			// A reply ending in "\n" leaves an empty last element, so the last real line is second
			// from the end.
			if(allData.Length > 2) {
				lastPart = allData[allData.Length-2];
			}
			else {
				lastPart = allData[0];
			}
			// Response lines are ended with a newline that causes the split method to
			// generate an empty array element at the end of the array, the following
			// line checks for the space character at position 3
			if(!lastPart.Substring(3, 1).Equals(" ")) {
				// A fourth character other than a space marks a "NNN-" continuation line. Reading
				// goes on until a "NNN " line arrives.
				return GetFtpCode();
			}
			else {
				for(int i =0; i < allData.Length - 1; i++) {
					msg += allData[i] + "\n";
				}
				// Each line keeps its trailing '\r', which is why callers Trim before matching
				// reply text.
				hostResponse = lastPart;
				return Int32.Parse(hostResponse.Substring(0, 3));
			}
		}

		/// <summary>
		/// Gets host reply as string array
		/// </summary>
		private string[] GetHostReply(Socket socketToUse) {
			string dataString = "";
			do {
				// A reply may come in several reads: reading goes on until it ends with a whole line,
				// or the server closes the connection.
				bytes = socketToUse.Receive(buffer, buffer.Length, 0);
				dataString += ASCII.GetString(buffer, 0, bytes);
			} while(bytes > 0 && !dataString.EndsWith("\n"));
			return dataString.Split("\n".ToCharArray());
		}

		/// <summary>
		/// Sends an FTP command to the host
		/// </summary>
		private int SendCommand(String command) { 
			// FTP commands end with CRLF.
			Byte[] cmdBytes = Encoding.ASCII.GetBytes((command + "\r\n").ToCharArray()); 
			clientSocket.Send(cmdBytes, cmdBytes.Length, 0); 
			return GetFtpCode();
		} 

		/// <summary>
		/// Sets ip address and port for data connection
		/// </summary>
		private Socket GetSocket() {
            int FtpReplyCode = SendCommand("PASV");

			if(FtpReplyCode != 227) { 
				throw new IOException(hostResponse); 
			}

			// This reads the six numbers between the parentheses of "227 ... (h1,h2,h3,h4,p1,p2)".
			int i1 = hostResponse.IndexOf("(") + 1; 
			int i2 = hostResponse.IndexOf(")") - i1; 
			string hostAddress = hostResponse.Substring(i1, i2);
			string[] IPPort = hostAddress.Split(",".ToCharArray(), 6);
			if(IPPort.Length != 6) {
				throw new IOException("Malformed PASV reply: " + hostResponse);
			}
			int[] byteField = new int[IPPort.Length];
			for(int i = 0; i < byteField.Length; i++) {
				try {
					byteField[i] = Int32.Parse(IPPort[i]);
				}
				catch {
					throw new IOException("Malformed PASV reply: " + hostResponse);
				}
			}

			string ipAddress = byteField[0] + "." + byteField[1] + "." + byteField[2] + "." + byteField[3];
			// The port is p1*256+p2, so (...,19,137) gives 4864+137 = 5001.
			int dataPort = (byteField[4] << 8) + byteField[5];
        
			try {
				Socket cSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				IPEndPoint server = new IPEndPoint(Dns.Resolve(ipAddress).AddressList[0], dataPort);
				cSocket.Connect(server); 
				return cSocket;
			}
			catch { 
				throw new IOException("Can't connect to remote server");
			}
		}
#endregion
	}
}
