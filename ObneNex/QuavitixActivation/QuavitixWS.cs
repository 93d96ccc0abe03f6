/*
 * A SOAP RPC client for an activation service, whose default endpoint is set in the constructor
 * and can be changed through Url before any call. Each operation packs its arguments, in parameter
 * order, into an array for Invoke or BeginInvoke, then casts the first element of the returned
 * array to the result type. Activate returns a bool and Activate2 an int, and each has a Begin/End
 * pair for asynchronous use.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Web.Services.Protocols;
using System.Web.Services;

namespace ObneNex.QuavitixActivation {
    /// <remarks/>
    [System.Web.Services.WebServiceBindingAttribute(Name="QuavitixWSBinding", Namespace="urn:QuavitixWS")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class QuavitixWS : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public QuavitixWS() {
            this.Url = "http://www.quavitix.example/SOAP/Activation.php";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:QuavitixWS#Activate", RequestNamespace="urn:QuavitixWS", ResponseNamespace="urn:QuavitixWS")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public bool Activate(string Serial, string Username, string Machine, string Version) {
            object[] results = this.Invoke("Activate", new object[] {
                        Serial,
                        Username,
                        Machine,
                        Version});
            // The cast fails if the response element is missing or is not a bool, and that
            // exception reaches the caller.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginActivate(string Serial, string Username, string Machine, string Version, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Activate", new object[] {
                        Serial,
                        Username,
                        Machine,
                        Version}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndActivate(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call started by BeginActivate to finish and rethrows any
            // fault it raised; it must be given the IAsyncResult that BeginActivate returned.
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:QuavitixWS#Activate", RequestNamespace="urn:QuavitixWS", ResponseNamespace="urn:QuavitixWS")]
        [return: System.Xml.Serialization.SoapElementAttribute("return")]
        public int Activate2(string Serial, string Username, string Machine, string Version) {
            object[] results = this.Invoke("Activate2", new object[] {
                        Serial,
                        Username,
                        Machine,
                        Version});
            // Unpacks the response the same way as Activate, but as an int.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginActivate2(string Serial, string Username, string Machine, string Version, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Activate2", new object[] {
                        Serial,
                        Username,
                        Machine,
                        Version}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndActivate2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // Needs the IAsyncResult from BeginActivate2, not one from BeginActivate, because the
            // result is cast to int.
            return ((int)(results[0]));
        }
    }
}
