<?xml version="1.0" encoding="UTF-8"?>
<!-- Varsayılan görüntüleme şablonu: UBL-TR fatura ve irsaliyeyi basit bir HTML sayfası olarak gösterir. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:cac="urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2"
    xmlns:cbc="urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2">
  <xsl:output method="html" encoding="UTF-8" indent="yes"/>
  <xsl:template match="/*">
    <html>
      <body>
        <h1><xsl:value-of select="local-name()"/>&#160;<xsl:value-of select="cbc:ID"/></h1>
        <p>ETTN: <xsl:value-of select="cbc:UUID"/></p>
        <p>Tarih: <xsl:value-of select="cbc:IssueDate"/></p>
        <xsl:for-each select="cac:*/cac:Party">
          <p><xsl:value-of select="local-name(..)"/>: <xsl:value-of select="cac:PartyName/cbc:Name"/>
            (<xsl:value-of select="cac:PartyIdentification/cbc:ID[@schemeID='VKN' or @schemeID='TCKN']"/>)</p>
        </xsl:for-each>
        <table border="1">
          <xsl:for-each select="cac:InvoiceLine|cac:DespatchLine">
            <tr>
              <td><xsl:value-of select="cbc:ID"/></td>
              <td><xsl:value-of select="cac:Item/cbc:Name"/></td>
              <td><xsl:value-of select="cbc:InvoicedQuantity|cbc:DeliveredQuantity"/></td>
              <td><xsl:value-of select="cbc:LineExtensionAmount"/></td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
