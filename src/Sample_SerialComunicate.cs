/*
 * Talks to a switch box over a serial port at 9600 baud. Start opens COM5, sends a query line and
 * logs the reply. Return_ConnectPort tries each port name in turn. It returns the first port whose
 * reply has "yes" as its first comma-separated field, or "NotFiend" when none does. ReadLine waits
 * until a full line arrives or the port's read timeout passes.
 */
using UnityEngine;
using System.IO.Ports;

//COM3,COM4,COM5みたいな形で入っている
// 全てのポート名が、検索してマッチした配列の形で入っている

public class Sample_SerialComunicate : MonoBehaviour
{
	private string connect_portName;
    // Start is called before the first frame update
    void Start()
    {
        SerialPort port = new SerialPort("COM5",9600);
        port.Open();

        port.WriteLine("areyouswich");
        Debug.Log(port.ReadLine());
    }

    // Update is called once per frame
    void Update()
    {

    }


    //接続されているスイッチボックスが使うポートを返す
    private string Return_ConnectPort(){
        string[] portNames = SerialPort.GetPortNames();

        //プレイヤーは大抵PCに複数接続の可能性はない
        foreach(string arr_port in portNames){

            SerialPort port = new SerialPort(arr_port,9600);
            try{

                // Any exception while opening, writing to or reading from a port is swallowed, and
                // the loop moves on to the next port.
                port.Open();
                port.WriteLine("areyouswich");
                string[] receive = port.ReadLine().Split(',');
                Debug.Log(receive[0]);
                if(receive[0]=="yes")
                    return arr_port;


            }catch{//例外が出たらなにもしない
            }
        }
        //受け取れなかったとき(接続してなかったとき)
        return "NotFiend";
    }
}
